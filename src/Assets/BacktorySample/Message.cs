/*
 * Declares a property-less request type and a response type holding two strings and two integers.
 */
namespace Assets.BacktorySample
{
    /// <summary>
    /// Instances carry no data.
    /// </summary>
    public class MessageRequest
    {
        public MessageRequest()
        {
        }
    }

    public class MessageResponse
    {
        public MessageResponse()
        {
        }

        public string message { get; set; }
        public string mlink { get; set; }
        public int messageNum { get; set; }
        public int messageType { get; set; }
    }
}
