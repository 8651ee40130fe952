/*
 * Static helpers that decompress an in-memory GZip, Brotli or raw Deflate buffer into a byte
 * array. Each one rewinds the input, streams it through the matching System.IO.Compression decoder
 * into a new MemoryStream, and returns that stream's bytes. The token can cancel only the copy
 * step.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace SelroRel
{
    internal class Decompressor
    {
        public async static Task<byte[]> GZip(MemoryStream inputStream, CancellationToken cancel = default)
        {
            // The read starts at offset 0. A caller that has just written the compressed bytes
            // leaves Position at the end, and without this rewind the copy would read nothing and
            // return an empty array.
            inputStream.Position = 0;
            using (MemoryStream outputStream = new MemoryStream())
            {
                // The decoder is created without leaveOpen, so disposing it also disposes
                // inputStream. The caller's stream can't be read again after this call.
                using (System.IO.Compression.GZipStream compressionStream = new System.IO.Compression.GZipStream(inputStream, System.IO.Compression.CompressionMode.Decompress))
                {
                    await compressionStream.CopyToAsync(outputStream, cancel);
                }
                return outputStream.ToArray();
            }
        }
        public async static Task<byte[]> Brotli(MemoryStream inputStream, CancellationToken cancel = default)
        {
            inputStream.Position = 0;
            using (MemoryStream outputStream = new MemoryStream())
            {
                using (System.IO.Compression.BrotliStream compressionStream = new System.IO.Compression.BrotliStream(inputStream, System.IO.Compression.CompressionMode.Decompress))
                {
                    await compressionStream.CopyToAsync(outputStream, cancel);
                }
                return outputStream.ToArray();
            }
        }

        public async static Task<byte[]> Deflate(MemoryStream inputStream, CancellationToken cancel = default)
        {
            inputStream.Position = 0;
            using (MemoryStream outputStream = new MemoryStream())
            {
                using (System.IO.Compression.DeflateStream compressionStream = new System.IO.Compression.DeflateStream(inputStream, System.IO.Compression.CompressionMode.Decompress))
                {
                    await compressionStream.CopyToAsync(outputStream, cancel);
                }
                return outputStream.ToArray();
            }
        }

    }
}
