/*
 * Stores received stories of several concrete classes behind IReceivedStory. When the storage is
 * SQLiteStorage, reads pass a JSON converter that reads the StoryType field of each stored object
 * and builds the matching class. Other storages are read through the base Accessor methods. Writes
 * go through AddOrUpdate, keyed by the story's Id.
 */
using Alririo;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Mibelio.Base.Json;
using Mibelio.Data.Stories;
using Mibelio.Storage;
using System;
using System.Collections.Generic;

namespace Mibelio.DataAccess
{
    public class ReceivedStories : Accessor<IReceivedStory>
    {
        public static string TableName = "ReceivedStories";

        public ReceivedStories(IStorage storage, Accessors accessors)
            : base(TableName, storage, accessors)
        {
        }

        /// <summary>
        /// This converter is shared by every instance. A StoryType without a case here throws, so a
        /// new received story class needs a case added.
        /// </summary>
        private static JsonConverter[] Converters = new JsonConverter[]
        {
            new LambdaConverter<IReceivedStory>((jo, serializer) =>
            {
                var type = ((string)jo["StoryType"]).ToEnum<StoryType>(false);

                switch (type)
                {
                    case StoryType.ProcessCtrl:
                        // ProcessCtrl and DialogMessage map to their received classes here, while
                        // SentStories maps the same values to its own classes through its own
                        // converter.
                        return jo.ToObject<ProcessCtrlReceived>(serializer);
                    case StoryType.Settlement:
                        return jo.ToObject<SettlementStory>(serializer);
                    case StoryType.DialogMessage:
                        return jo.ToObject<DialogMessageReceived>(serializer);
                    case StoryType.Repayment:
                        return jo.ToObject<RepaymentStory>(serializer);
                    case StoryType.CoveredDailyAllowance:
                        return jo.ToObject<CoveredDailyAllowanceStory>(serializer);
                    case StoryType.CrossChannelLink:
                        return jo.ToObject<CrossChannelLinkStory>(serializer);

                    default:
                        throw new Exception("Can't deserialize story");
                }
            })
        };

        /// <summary>
        /// These methods hide the base ones rather than override them, so a call made through an
        /// Accessor&lt;IReceivedStory&gt; reference skips the converter path.
        /// </summary>
        public new IReceivedStory Get(Guid id)
        {
            if (storage is SQLiteStorage)
            {
                return (storage as SQLiteStorage).Get<IReceivedStory>(tableName, id, Converters);
            }

            return base.Get(id);
        }

        public new IEnumerable<IReceivedStory> GetAll()
        {
            if (storage is SQLiteStorage)
            {
                return (storage as SQLiteStorage).GetAll<IReceivedStory>(tableName, Converters);
            }

            return base.GetAll();
        }

        public new IEnumerable<IReceivedStory> GetByConditions(params Condition[] conditions)
        {
            if (storage is SQLiteStorage)
            {
                return (storage as SQLiteStorage).GetByConditions<IReceivedStory>(tableName, conditions, Converters);
            }

            return base.GetByConditions(conditions);
        }

        public void AddOrUpdate(IReceivedStory element)
        {
            Upsert(element.Id, element);
        }
    }
}
