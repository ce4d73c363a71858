/*
 * Plain data of five strings: API secret, user id, record id, client id and token.
 */
namespace birthData.Models
{
    class bdUserDetails
    {
        public string apisecretkey { get; set; }

        public string Userid { get; set; }
        public string Id { get; set; }
        public string clientid { get; set; }
        public string Token { get; set; }
    }
}
