/*
 * Wraps one id string, assigned by the constructor and settable later.
 */
namespace Assets.BacktorySample
{
    public class InviteRequest
    {
        public InviteRequest( string id)
        {
            Id = id;
        }

        public string Id { get; set; }
    }

}
