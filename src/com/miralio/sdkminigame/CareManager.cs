using System;
using UnityEngine;

namespace com.miralio.sdkminigame
{
    // Customer care: support mail through a mailto link and the FAQ page.
    public class CareManager : MonoBehaviour
    {
        public string urlFAQ = "https://studio.example/faq";

        // Empty parts are left out of the link.
        public void SendEmail(string email, string subject, string body, string cc, string bcc)
        {
            string query = string.Empty;
            string[] names = { "subject", "body", "cc", "bcc" };
            string[] values = { subject, body, cc, bcc };
            for (int i = 0; i < names.Length; i++)
            {
                if (!string.IsNullOrEmpty(values[i]))
                {
                    query += (query.Length == 0 ? "?" : "&") + names[i] + "=" + Uri.EscapeDataString(values[i]);
                }
            }
            Application.OpenURL("mailto:" + email + query);
        }

        public void ViewFAQ()
        {
            Application.OpenURL(urlFAQ);
        }
    }
}
