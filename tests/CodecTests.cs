/*
 * Checks the codec pieces with exact bytes. The checks cover the SECS-I checksum, the receive
 * buffer's search and shift, the 10-byte message header and its reply, and SECS-II item encoding
 * with nested lists and two-byte lengths. Each encode test decodes its own output again, and one
 * also renders it as SML. That ties ItemDecoder, GetValue and SmlSerializationUtil to the same
 * bytes.
 */
using SecsGem.Core;
using SecsGem.Core.EnumData;
using SecsGem.Core.ItemModel;
using SecsGemSerial.Core;
using Torrozo.Core.Util;

public class CodecTests
{
    [Fact]
    public void Crc16IsTheByteSumHighByteFirstAndFailsOnAChangedByte()
    {
        byte[] data = { 0x01, 0xFF, 0x10 };
        // 0x01 + 0xFF + 0x10 = 0x0110, so the checksum is 0x01 then 0x10.
        Assert.Equal(new byte[] { 0x01, 0x10 }, CRC16.GetCheckSumByte(data));
        Assert.True(CRC16.CheckCRC16(data, CRC16.GetCheckSumByte(data)));
        byte[] crc = CRC16.GetCheckSumByte(data);
        // The sum becomes 0x0111, which no longer matches the stored 0x01 0x10.
        data[2] = 0x11;
        Assert.False(CRC16.CheckCRC16(data, crc));
    }

    [Fact]
    public void BufferManagerFindsReadsAndShifts()
    {
        var buffer = new BufferManager(16);
        Assert.Equal(-1, buffer.FindIndex(0x05));
        buffer.Enqueue(new byte[] { 0x01, 0x02, 0x05, 0x06 });
        Assert.Equal(2, buffer.FindIndex(0x05));
        // Asking for 5 bytes when only 4 are held gives null, not a short array.
        Assert.Null(buffer.GetBuffers(5));
        // Resize(3) drops the first three bytes, 01 02 05, leaving only 06, so the 0x05 can no
        // longer be found.
        buffer.Resize(3);
        Assert.Equal(new byte[] { 0x06 }, buffer.GetBuffers());
        Assert.Equal(-1, buffer.FindIndex(0x05));
        // Dropping more bytes than are held empties the buffer rather than failing.
        buffer.Resize(9);
        Assert.Equal(0, buffer.Count());
    }

    [Fact]
    public void HeaderEncodesToTenBytesAndDecodesBack()
    {
        SecsMessageHeader header = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderPrimaryHeader(0x0102, 1, 3, HeaderType.ExcelSecs, 1, 1, 0x0A0B0C0D);
        byte[] bytes = null;
        header.EncodeTo(ref bytes);
        // Byte 2 is the wait bit plus stream 1 (0x81) and byte 3 is function 3. Bytes 4 and 5 are
        // 0x80 0x01, and the last four are the transaction id, high byte first.
        Assert.Equal(new byte[] { 0x81, 0x02, 0x81, 0x03, 0x80, 0x01, 0x0A, 0x0B, 0x0C, 0x0D }, bytes);

        Singleton<SecsMessageHeaderDecoder>.Instance.DecodeSerialHeader(bytes, out SecsSerialMessageHeader decoded);
        SecsMessageHeader reply = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(decoded);
        // The reply keeps the device id, stream and transaction id and takes function 3 + 1 = 4.
        // It also clears the wait and reverse bits.
        Assert.Equal((0x0102, 1, 4, false, false, 0x0A0B0C0D),
            (reply.DeviceId, reply.Stream, reply.Function, reply.ReplyFlag, reply.ReverseBit, reply.TransactionId));
    }

    [Fact]
    public void NestedItemListEncodesToExactBytesAndDecodesBack()
    {
        Item item = new ListItem();
        item.AddItem(new ByteItem(0x80));
        item.AddItem(new UShortItem(0x0102));
        Item inner = new ListItem();
        inner.AddItem(new StringItem(DataFormat.ASCII, "AB"));
        inner.AddItem(new ShortItem(-2));
        inner.AddItem(new NumberItem(DataFormat.I1, -1));
        item.AddItem(inner);
        byte[] bytes = null;
        item.Encode(ref bytes);
        // Each item is a format byte, then its length, then the value high byte first. The format
        // byte is the format code shifted left two bits plus the count of length bytes, here 1:
        // 0x21 is B, 0xA9 U2, 0x41 A, 0x69 I2, 0x65 I1. A list's length is its item count, not a
        // byte count.
        Assert.Equal(new byte[]
        {
            0x01, 3, 0x21, 1, 0x80, 0xA9, 2, 0x01, 0x02,
            0x01, 3, 0x41, 2, (byte)'A', (byte)'B', 0x69, 2, 0xFF, 0xFE, 0x65, 1, 0xFF
        }, bytes);

        Item decoded = ItemDecoder.Decode(bytes, out int length);
        Assert.Equal(bytes.Length, length);
        // GetValue of a list joins its leaves' values with spaces, depth first, with bytes in
        // decimal.
        Assert.Equal("128 258 AB -2 -1", decoded.GetValue());
        Assert.Equal("S1F3 W <L [3] <B 128> <U2 258> <L [3] <A \"AB\"> <I2 -2> <I1 -1>>>.",
            SmlSerializationUtil.SerializeItemToString(new SecsMessage(new SecsMessageHeader { Stream = 1, Function = 3, ReplyFlag = true }, decoded)));
    }

    [Fact]
    public void ItemLengthOver255TakesTwoLengthBytes()
    {
        byte[] bytes = null;
        new StringItem(DataFormat.ASCII, new string('x', 300)).Encode(ref bytes);
        // 300 is 0x012C, which needs two length bytes, so the format byte is 0x40 + 2 = 0x42.
        Assert.Equal(new byte[] { 0x42, 0x01, 0x2C }, bytes[..3]);
        Assert.Equal(300, ItemDecoder.Decode(bytes, out _).GetValue().Length);
    }
}
