/*
 * Reads the reply to the tracking-number update and counts it as successful only when the body
 * text contains "success":true.
 */
using System;
using System.Linq;
namespace MODIFY1688.HttpAPIServer
{
    public class MODResponseMainNoAndCorp : MODResponse
    {
        public bool mSuccess { get; set; }

        public override void SetupResponse()
        {
            if (string.IsNullOrEmpty(Buff))
            {
                mSuccess = false;
                return;
            }
            // This is a plain substring check, so a spaced form such as "success": true reads as
            // failure.
            mSuccess = Buff.Contains("\"success\":true");
        }
    }

}
