/*
 * Settings holding the POS login, password and server, plus an optional port; when the port is
 * null, AuthClient uses 7001.
 */
using Clients.IikoCard.Pos.Interfaces;

namespace Clients.IikoCard.Pos.Models.Configs
{
    public class IikoCardPosConfig : IIikoCardPosConfig
    {
        public string Login { get; set; }

        public string Password { get; set; }

        public string Server { get; set; }

        public int? Port { get; set; }
    }
}
