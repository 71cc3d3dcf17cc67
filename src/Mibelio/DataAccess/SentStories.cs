/*
 * Stores sent stories of many concrete classes behind ISentStory, keyed by StoryID. Reads from
 * SQLiteStorage go through the public Converters array, whose converter reads the StoryType field
 * of each stored JSON object and builds the matching class. Other storages use the base Accessor
 * reads. Writes and deletes go through the base methods and so raise change events on Accessors.
 */
using Alririo;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Mibelio.Base.Json;
using Mibelio.Data.Stories;
using Mibelio.Storage;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mibelio.DataAccess
{
    public class SentStories : Accessor<ISentStory>
    {
        public static string TableName = "SentStories";

        public SentStories(IStorage storage, Accessors accessors)
            : base(TableName, storage, accessors)
        {
        }

        /// <summary>
        /// Public and static, so code outside this class can deserialize sent stories with the same
        /// mapping. A StoryType with no case throws, so adding a sent story class needs a case
        /// here.
        /// </summary>
        public static JsonConverter[] Converters = new JsonConverter[]
        {
            new LambdaConverter<ISentStory>((jo, serializer) =>
            {
                var type = ((string)jo["StoryType"]).ToEnum<StoryType>(false);

                switch (type)
                {
                    case StoryType.Declaration:
                        return jo.ToObject<DeclarationStory>(serializer);
                    case StoryType.IncapacitiesToWork:
                        return jo.ToObject<IncapacitiesToWorkStory>(serializer);
                    case StoryType.TakeWorkUpFully:
                        return jo.ToObject<TakeWorkUpFullyStory>(serializer);
                    case StoryType.Treatments:
                        return jo.ToObject<TreatmentsStory>(serializer);
                    case StoryType.Agreement:
                        return jo.ToObject<AgreementStory>(serializer);
                    case StoryType.AnnualSalary:
                        return jo.ToObject<AnnualSalaryStory>(serializer);
                    case StoryType.Payment:
                        return jo.ToObject<PaymentStory>(serializer);
                    case StoryType.AdditionsPerson:
                        return jo.ToObject<AdditionsPersonStory>(serializer);
                    case StoryType.Absences:
                        return jo.ToObject<AbsencesStory>(serializer);
                    case StoryType.SpecialCode:
                        return jo.ToObject<SpecialCodeStory>(serializer);
                    case StoryType.AccidentDescription:
                        return jo.ToObject<AccidentDescriptionStory>(serializer);
                    case StoryType.SalaryRaise:
                        return jo.ToObject<SalaryRaiseStory>(serializer);
                    case StoryType.PersonMutated:
                        return jo.ToObject<PersonMutatedStory>(serializer);
                    case StoryType.SpecialCoverage:
                        return jo.ToObject<SpecialCoverageStory>(serializer);
                    case StoryType.OtherEmployers:
                        return jo.ToObject<OtherEmployersStory>(serializer);
                    case StoryType.ShortTimeWork:
                        return jo.ToObject<ShortTimeWorkStory>(serializer);
                    case StoryType.DialogMessage:
                        // DialogMessage and ProcessCtrl map to sent classes here, while
                        // ReceivedStories maps the same values to its received classes.
                        return jo.ToObject<DialogMessageSent>(serializer);
                    case StoryType.Attachment:
                        return jo.ToObject<AttachmentStory>(serializer);
                    case StoryType.ProcessCtrl:
                        return jo.ToObject<ProcessCtrlRequestStory>(serializer);

                    default:
                        // The message does not name the type. The default case also catches values
                        // handled only on the received side, such as Settlement.
                        throw new Exception("Can't deserialize story");
                }
            })
        };

        /// <summary>
        /// Hides the base Get rather than overriding it, so a call through an
        /// Accessor&lt;ISentStory&gt; reference uses base.Get and no converter.
        /// </summary>
        public new ISentStory Get(Guid id)
        {
            if (storage is SQLiteStorage)
            {
                return (storage as SQLiteStorage).Get<ISentStory>(tableName, id, Converters);
            }

            return base.Get(id);
        }

        public new IEnumerable<ISentStory> GetAll()
        {
            if (storage is SQLiteStorage)
            {
                return (storage as SQLiteStorage).GetAll<ISentStory>(tableName, Converters);
            }

            return base.GetAll();
        }

        public new IEnumerable<ISentStory> GetByConditions(params Condition[] conditions)
        {
            if (storage is SQLiteStorage)
            {
                // The conditions go to storage unchanged; the two branches differ only in how rows
                // are deserialized.
                return (storage as SQLiteStorage).GetByConditions<ISentStory>(tableName, conditions, Converters);
            }

            return base.GetByConditions(conditions);
        }

        public IEnumerable<ISentStory> Get(IEnumerable<Guid> ids)
        {
            // This resolves to the Get above, so each id takes the converter path on SQLite, and
            // ToList performs all lookups at call time.
            return ids.Select(id => Get(id)).ToList();
        }

        public void AddOrUpdate(ISentStory element)
        {
            // Keyed by StoryID, unlike ReceivedStories, which uses Id; Get and Remove must be
            // given that StoryID.
            Upsert(element.StoryID, element);
        }

        public void Remove(Guid id)
        {
            // Delete reports a Delete change after the row is removed.
            Delete(id);
        }
    }
}
