namespace SecsGem.Core.Validator
{
    /// <summary>
    /// The outcome of validating a received primary; each error has its S9 reply.
    /// </summary>
    public enum ValidateType
    {
        Successful,
        UnrecognizedStream,
        UnrecognizedFunction,
        IllegalData
    }
}
