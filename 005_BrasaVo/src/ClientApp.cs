/*
 * Holds one configured client app: its key, secret and name.
 */
namespace BrasaVo
{
    public class ClientApp
    {
        public string AppKey { get; set; }
        
        public string AppSecret { get; set; }

        public string AppName { get; set; }

    }
}
