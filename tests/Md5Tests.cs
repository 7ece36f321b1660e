using Xunit;

public class Md5Tests
{
    // Job 23: MD5 of a string, 32 lowercase hex characters.
    [Fact]
    public void HashIsLowercaseHexOfTheUtf8Input()
    {
        Assert.Equal("5d41402abc4b2a76b9719d911017c592", MD5Hash.GetHash("hello"));
        Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", MD5Hash.GetHash(""));
    }
}
