/*
 * Reports an exception to a bug tracker through BugReport.Submit. The tracker address, project,
 * area and reporter details are fixed, and the subject is built from the title or from the
 * exception message.
 */
using System;
using System.Linq;
using System.Text;
using FogBugz;
using Utils;

namespace DataVaultClient.Utils
{
    public class FogBugzHelper
    {
        public static void SendToFogBugz(Exception e, string title = "")
        {
            var fogBugzUrl = "http://bugtracker.example/scoutsubmit.php";
            var project = "ActiLife6";
            var area = "BugzscoutAutomatic";
            var email = "reporter@mail.example";
            var name = "Bug Reporter";
            bool isTest = false;
            string subject = null;
            StringBuilder body = new StringBuilder();
            // With a title, the subject uses the title, and the error message goes into the body
            // first, followed by a blank line.
            if (title != "")
            {
                subject = "DataVaultClient: " + title;
                body.Append(e.GetErrorMessage(true) + "\n\n");            
            
            }
            else
            {
                subject = "DataVaultClient: " + e.GetErrorMessage(true);
            }

            // The body always ends with the error message, so with a title it holds that message
            // twice.
            body.Append(e.GetErrorMessage(true));
            BugReport.Submit(fogBugzUrl, name, project, area, email, isTest, "", subject, body.ToString());
        }

    }
}
