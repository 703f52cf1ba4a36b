/*
 * Pairs a message string with a boolean flag; both stay settable.
 */
namespace Assets.BacktorySample
{
    public class InviteResponse
    {
        public InviteResponse()
        {
        }

        public string message { get; set; }
        public bool valid { get; set; }
    }

}
