/*
 * Runs a command-line client of the posting web service: it logs in through the wrapper, prints
 * every template's title and details, then posts the given PDF letter with the first listed
 * template. The post goes through the background poster, and Main waits on an event that the
 * poster's callback sets before it reads the result. The exit code is 2 for too few arguments, 1
 * for a refused login or a failed post, and 0 for success.
 */
using System;
using System.Net;
using System.Threading;
using Raldator.ClientLibUtils;
using Raldator.LibUtils;

namespace Raldator.Example
{
    /// <summary>
    ///   Logs in to the posting web service, lists its templates and posts a PDF letter.
    ///   Example.exe URL USER PASSWORD LETTER.pdf
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Four arguments are needed, in order: service URL, user name, password and the
            // letter's PDF path; any further arguments are ignored.
            if (args.Length < 4)
            {
                Console.Error.WriteLine("usage: Example.exe URL USER PASSWORD LETTER.pdf");
                return 2;
            }
            FenveviaWebApiWrapper api = new FenveviaWebApiWrapper(ProductSettings.Feature.Pdf, args[0]);
            try
            {
                // Only a WebException is caught as a refused login; any other exception from Login
                // ends the program unhandled.
                api.Login(args[1], args[2]);
            }
            catch (WebException ex)
            {
                Console.WriteLine("Login refused: " + ex.Message);
                return 1;
            }
            Console.WriteLine("Logged in to " + api.Url);

            var templates = api.GetTemplates();
            foreach (FenveviaClientTemplateInfo template in templates)
            {
                // Each CRLF in the details becomes a newline plus two spaces, so details that span
                // several lines stay indented under the title.
                Console.WriteLine("Template '{0}':\n  {1}", template.Title, template.GetDetails().Replace("\r\n", "\n  "));
            }

            FenveviaPostLetterException error = null;
            // The callback stores the poster's exception in error, where null means success, and
            // then sets this event; error is read only after WaitOne returns.
            ManualResetEvent posted = new ManualResetEvent(false);
            new FenveviaBackgroundPoster(new FenveviaClientLetterInfo(args[3]), templates[0], null, 0, "", null, api,
                (letter, attachments, ex) => { error = ex; posted.Set(); });
            posted.WaitOne();
            Console.WriteLine(error == null ? "Posted " + args[3] + " with template '" + templates[0].Title + "'"
                                            : "Not posted: " + error.Message + " " + error.MoreInformation);
            return error == null ? 0 : 1;
        }
    }
}
