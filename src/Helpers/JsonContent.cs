/*
 * Wraps an already-built JToken as HTTP content with a JSON content type. The token is written out
 * as indented JSON only when the host asks for the body.
 */
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FightDiabetes.Helpers
{
    public class JsonContent : HttpContent
    {
        #region private fields

        private readonly JToken _value;

        #endregion // end private fields

        #region ctor

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="value">Json value to wrap in a content object</param>
        public JsonContent(JToken value)
        {
            _value = value;
            // Set in the constructor so every instance reports application/json whatever the
            // caller passes.
            Headers.ContentType = new MediaTypeHeaderValue("application/json");
        }

        #endregion // end ctor

        #region protected methods

        /// <inheritdoc />
        protected override Task SerializeToStreamAsync(Stream stream, TransportContext context)
        {
            var jw = new JsonTextWriter(new StreamWriter(stream)) { Formatting = Formatting.Indented };
            _value.WriteTo(jw);
            // Flushing pushes the buffered text into the stream. The writer is left undisposed, so
            // the host's stream stays open.
            jw.Flush();

            // The write above is synchronous, so an already-completed task is returned.
            return Task.FromResult<object>(null);
        }

        /// <inheritdoc />
        protected override bool TryComputeLength(out long length)
        {
            // Returning -1 with false tells the host the length is unknown, so it can't send
            // Content-Length before writing.
            length = -1L;
            return false;
        }
        #endregion // end protected methods
    }
}
