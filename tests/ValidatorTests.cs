/*
 * Checks, for each stream, function and item count, which ValidateType the validator returns, and
 * that a rejection's S9 reply (S9F3, S9F5 or S9F7) carries the rejected header. For example, S2F49
 * with 2 items gives IllegalData and S9F7, while 3 items pass.
 */
using System.Linq;
using SecsGem.Core;
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Validator;

public class ValidatorTests
{
    [Theory]
    [InlineData(7, 1, 0, ValidateType.UnrecognizedStream, 3)]
    [InlineData(2, 99, 0, ValidateType.UnrecognizedFunction, 5)]
    [InlineData(2, 49, 2, ValidateType.IllegalData, 7)]
    [InlineData(2, 49, 3, ValidateType.Successful, 0)]
    public void RejectedPrimariesGetTheirS9Error(byte stream, byte function, int items, ValidateType expected, byte s9Function)
    {
        // The number of ASCII items in the list is what decides whether S2F49 is accepted.
        Item data = new ListItem();
        for (int i = 0; i < items; i++)
        {
            data.AddItem(new StringItem(DataFormat.ASCII, "x"));
        }
        var header = new SecsMessageHeader { DeviceId = 1, Stream = stream, Function = function, ReplyFlag = true, TransactionId = 42 };
        var message = new SecsMessage(header, data);

        ValidateType result = ValidatorFactory.CreateValidator(message).Validate(message);

        Assert.Equal(expected, result);
        if (result != ValidateType.Successful)
        {
            SecsMessage error = SecsReplyMessageFactory.CreateErrorMessageReply(result, header);
            byte[] rejected = null;
            // Passing a null array leaves rejected holding the header's encoding, which the S9
            // data must match byte for byte.
            header.EncodeTo(ref rejected);
            // An S9 error is stream 9 with the case's function, and it never asks for a reply.
            Assert.Equal((9, s9Function, false), (error.Header.Stream, error.Header.Function, error.Header.ReplyFlag));
            Assert.Equal(rejected, ((NumberItem)error.Data).Values.Select(v => (byte)v));
        }
    }
}
