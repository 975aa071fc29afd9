/*
 * Carries only an event id; the tests show NotifyEvent sending it in S6F3.
 */
namespace SecsGem.Core.Variables
{
    public class CollectionEvent
    {
        public int Id { get; set; }
    }
}
