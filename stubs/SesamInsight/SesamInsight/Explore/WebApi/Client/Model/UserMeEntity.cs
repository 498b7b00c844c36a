// Stand-in for the Sesam Insight web API model (SesamInsight.Explore.WebApi.Client): the signed-in
// user as the service knows it.
namespace SesamInsight.Explore.WebApi.Client.Model
{
    /// <summary>
    /// The signed-in user; the hint tells a user who may not upload what to do, and is empty
    /// otherwise.
    /// </summary>
    public class UserMeEntity
    {
        public string UserName { get; set; }

        public string UserValidationHint { get; set; }
    }
}
