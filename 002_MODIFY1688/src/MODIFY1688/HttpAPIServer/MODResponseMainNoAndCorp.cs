using System;
using System.Linq;
namespace MODIFY1688.HttpAPIServer
{
    public class MODResponseMainNoAndCorp : MODResponse
    {
        public bool mSuccess { get; set; }

        public override void SetupResponse()
        {
            var buff = Buff;
            if (string.IsNullOrEmpty(buff))
            {
                mSuccess = false;
                return;
            }
            mSuccess = buff.Contains("\"success\":true");
        }
    }

}
