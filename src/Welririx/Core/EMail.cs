/*
 * Maps a file extension to a MIME type from a fixed table.
 */
using System.Collections.Generic;

namespace Welririx.Core
{
    /// <summary>Mail helpers: the MIME type of a file's extension.</summary>
    public static class EMail
    {
        private static readonly Dictionary<string, string> s_Types = new Dictionary<string, string>
        {
            { "htm", "text/html" }, { "html", "text/html" }, { "txt", "text/plain" }, { "pdf", "application/pdf" },
            { "xml", "text/xml" }, { "csv", "text/csv" }, { "rtf", "application/rtf" }, { "doc", "application/msword" },
            { "png", "image/png" }, { "jpg", "image/jpeg" }, { "jpeg", "image/jpeg" }, { "gif", "image/gif" }, { "tif", "image/tiff" }
        };

        public static string GetMimeType(string extension)
        {
            string type;
            // Null becomes empty, surrounding dots are trimmed and case is folded, so ".PDF" finds
            // application/pdf. An unknown or empty extension gets application/octet-stream.
            return s_Types.TryGetValue((extension ?? "").Trim('.').ToLowerInvariant(), out type) ? type : "application/octet-stream";
        }
    }
}
