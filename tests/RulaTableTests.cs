using Xunit;

public class RulaTableTests
{
    [Fact]
    public void TableCClampsLargeScoresToTheLastRowAndColumn()
    {
        Assert.Equal(7, RULA_Frame.TableC(13, 9));
        Assert.Equal(3, RULA_Frame.TableC(4, 3));
        Assert.Equal(0, RULA_Frame.TableC(0, 3));
    }
}
