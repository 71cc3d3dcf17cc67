/*
 * Describes a file sent as an attachment story: its path, name, content type and an optional
 * document ID. The With methods return new stories that keep the same StoryID and Creation. ToDTO
 * looks up the document's data in a dictionary supplied by the caller before conversion.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Mibelio.Data.DTO;
using System;
using System.Collections.Generic;

namespace Mibelio.Data.Stories
{
    public class AttachmentStory : SentStory
    {
        public string FilePath;
        public string Filename;
        [JsonConverter(typeof(StringEnumConverter))]
        public Kle.Xsd.V1.ContentTypeType ContentType;
        public Guid? DocumentId;

        public AttachmentStory(
            Guid storyId,
            DateTime creation,
            string filePath,
            string filename,
            Kle.Xsd.V1.ContentTypeType contentType,
            Guid? documentId)
            : base(storyId, creation, global::Mibelio.Data.Stories.StoryType.Attachment)
        {
            FilePath = filePath;
            Filename = filename;
            ContentType = contentType;
            DocumentId = documentId;
        }

        /// <summary>
        /// StoryID and Creation are already non-default here, so the SentStory constructor keeps
        /// them instead of generating new ones.
        /// </summary>
        public AttachmentStory WithFilename(string filename)
        {
            return new AttachmentStory(StoryID, Creation, FilePath, filename, ContentType, DocumentId);
        }

        public AttachmentStory WithDocumentId(Guid documentId)
        {
            return new AttachmentStory(StoryID, Creation, FilePath, Filename, ContentType, documentId);
        }

        /// <summary>
        /// Succeeds only when DocumentId is set and present as a key in documents. Otherwise it
        /// throws, and that includes a null DocumentId.
        /// </summary>
        public Kle.Xsd.V1.AttachmentType ToDTO(IDictionary<Guid, KLE.Document> documents)
        {
            if (DocumentId.HasValue && documents.ContainsKey(DocumentId.Value))
            {
                return AttachmentStoryDTOExtensions.ToDTO(this, documents[DocumentId.Value].Data);
            }
            throw new Exception("Document data not found");
        }
    }
}
