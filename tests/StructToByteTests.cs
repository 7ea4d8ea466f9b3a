/*
 * Checks that the byte-array set extension writes its value into every element.
 */
using Xunit;

public class StructToByteTests
{
    [Fact]
    public void SetFillsEveryElement()
    {
        var bytes = new byte[4];
        // A new array holds four zeros, so each 7 shows a write.
        bytes.set(7);
        Assert.Equal(new byte[] { 7, 7, 7, 7 }, bytes);
    }
}
