/*
 * Gives callers the validator that Singleton holds, rather than a new one each call.
 */
using Torrozo.Core.Util;

namespace SecsGem.Core.Validator
{
    public static class ValidatorFactory
    {
        public static SecsMessageValidator CreateValidator(SecsMessage message)
        {
            return Singleton<SecsMessageValidator>.Instance;
        }
    }
}
