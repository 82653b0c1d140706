// Stand-in for the BaseClasses runtime library: written from the calls that JobApplication makes.
using System.IO;
using System.Web;

namespace BaseClasses.Utils
{
    public class NetUtils
    {
        public static string EncodeStringForHtmlDisplay(string text)
        {
            return HttpUtility.HtmlEncode(text);
        }

        /// <summary>Sends the bytes from start on as a download named fileName, and ends the response when asked.</summary>
        public static void WriteResponseBinaryAttachment(HttpResponse response, string fileName, byte[] data, int start, bool endResponse)
        {
            response.Clear();
            response.ContentType = MimeMapping.GetMimeMapping(fileName);
            response.AddHeader("Content-Disposition", "attachment; filename=\"" + Path.GetFileName(fileName) + "\"");
            response.OutputStream.Write(data, start, data.Length - start);
            if (!endResponse) return;
            // Under Mono, End() does not always abort the page; the rest of the page must then not
            // follow the file.
            response.Flush();
            response.SuppressContent = true;
            response.End();
        }
    }

    public class StringUtils
    {
        public static string InvariantLCase(string text)
        {
            return text == null ? null : text.ToLowerInvariant();
        }
    }
}
