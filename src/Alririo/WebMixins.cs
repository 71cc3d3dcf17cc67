/*
 * Synchronous helpers that read a whole WebResponse body as a string and write a string as a
 * WebRequest body.
 */
using System.IO;
using System.Net;
using Alririo;

namespace Alririo
{
    public static class WebMixins
    {
        /// <summary>
        /// Mutating Synchronous calls. Avoid.
        /// </summary>     
        public static string GetContent(this WebResponse source)
        {
            // Disposing the reader also closes the response stream. The reader detects the
            // encoding from a byte order mark and otherwise assumes UTF-8.
            using (Stream responseStream = source.GetResponseStream())
            using (StreamReader reader = new StreamReader(responseStream))
            {
                return reader.ReadToEnd();
            }
        }

        public static void SetContent(this WebRequest source, string data)
        {
            // Disposing the writer flushes its buffer into the request stream before it closes.
            // The writer emits UTF-8 without a byte order mark.
            using (Stream requestStream = source.GetRequestStream())
            using (StreamWriter writer = new StreamWriter(requestStream))
            {
                writer.Write(data);
            }
        }
    }
}
