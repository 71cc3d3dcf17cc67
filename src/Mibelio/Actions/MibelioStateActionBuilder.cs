/*
 * Creates a transactional action that saves a company summary through the communication object's
 * commands, using its storage for the transaction.
 */
using Mibelio.Api;
using Mibelio.Domains;
using Mibelio.Domains.Salaires;
using Mibelio.Messages;

namespace Mibelio.Actions
{
    public static class MibelioStateActionBuilder
    {
        public static IMibelioStateAction CreateSaveAction(this APICommunication self, CompanySummary companySummary)
        {
            return new MibelioStateAction(self.Storage, "SaveCompanySummary", () => self.Commands.Save(companySummary));
        }
    }
}
