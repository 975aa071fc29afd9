/*
 * Header kinds for BuilderPrimaryHeader; SECS-I builds one form regardless.
 */
namespace SecsGem.Core.EnumData
{
    public enum HeaderType
    {
        DataMessage,
        ControlMessage,
        ExcelSecs
    }
}
