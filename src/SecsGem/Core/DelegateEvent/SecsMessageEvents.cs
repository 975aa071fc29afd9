namespace SecsGem.Core.DelegateEvent
{
    /// <summary>
    /// A message has been received from the link.
    /// </summary>
    public delegate void ReceiveSecsMessageEventHandle(SecsMessage message);

    /// <summary>
    /// A primary that the caller registered with ExternalMessageUtil has been received.
    /// </summary>
    public delegate void MessageTriggerEventHander(SecsMessage message);
}
