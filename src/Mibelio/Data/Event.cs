/*
 * Names the events that are told apart, from received company summaries and salaries through sent
 * requests to story and declaration changes.
 */
using Mibelio.Data;

namespace Mibelio.Data
{ 
   public enum Event {
       CompanySummaryReceived,
       AnnualSalaryReceived,
       DeclarationRequestSent,
       RelapseRequestSent,
       SynchronizeRequestSent,
       DeclarationResponseReceived,
       SynchronizeResponseReceived,
       NewPerson,
       NewDeclaration,
       OutcomingStoryPrepared,
       NewStoryBuffered,
       NewIncidentStory,
       NewStoryResponse,
       KleStoryStatusUpdated
   }
}
