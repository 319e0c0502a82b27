/*
 * Stored login details for a user: login, password, provider key and name, and the canteen last
 * used.
 */
namespace MobilKredit.Models
{
    public class SaveUsers
    {
        public string Login { get; set; }

        public string Password { get; set; }

        public string ProviderKey { get; set; }

        public string ProviderName { get; set; }

        public Canteen LastCanteeen { get; set; }
    }
}
