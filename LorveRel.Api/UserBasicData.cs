/*
 * Carries a user's identifier and full name; both are null until set.
 */
namespace LorveRel.Api
{
    public class UserBasicData
    {
        public string UserId { get; set; }

        public string FullName { get; set; }
    }
}
