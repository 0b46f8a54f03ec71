using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web.Http.Filters;
using Newtonsoft.Json;

namespace FightDiabetes.Helpers
{
    /// <summary>
    /// The body is serialized once, up front, so its exact length is known before any write.
    /// </summary>
    public class JsonResponseSerialized : HttpContent
    {
        // 1. We will be serializing the value that was passed
        //    into the constructor.
        // 2. We will be serializing to an internal memory stream
        //    which we will copy to the return stream later.
        private readonly MemoryStream _Stream = new MemoryStream();

        public JsonResponseSerialized(object data)
        {
            // Set the response media type to 'application/json'.
            Headers.ContentType = new MediaTypeHeaderValue("application/json");

            // Do the actual serialization right here in the constructor.
            var writer = new JsonTextWriter(new StreamWriter(_Stream))
            {
                Formatting = Formatting.Indented
            };
            new JsonSerializer().Serialize(writer, data);
            // The StreamWriter buffers, so without this flush part of the JSON would never reach
            // _Stream.
            writer.Flush();

            // Reset the stream position to zero, so that when we copy it,
            // we actually copy all of its content.
            _Stream.Position = 0;
        }

        protected override Task SerializeToStreamAsync(Stream stream, TransportContext context)
        {
            // Copies from the current position, which the constructor left at zero.
            return _Stream.CopyToAsync(stream);
        }
        protected override bool TryComputeLength(out long length)
        {
            // The content is already serialized, so its length
            // is the length of the internal stream.
            length = _Stream.Length;
            // A known length lets the response carry Content-Length.
            return true;
        }
    }
}
