/*
 * Base for parsed responses. Buff holds the raw body text, and SetupResponse derives typed fields
 * from it.
 */
namespace MODIFY1688.HttpAPIServer
{
    public abstract class MODResponse
    {
        public string Buff
        {
            get;
            set;
        }

        public abstract void SetupResponse();
    }
}
