using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void DataUtilsStoresAndRetrievesUnderThePersistentFolder()
    {
        DataUtils.Store("{\"a\":1}", "Sample");
        Assert.Equal("{\"a\":1}", DataUtils.Retrieve("Sample"));
        Assert.Null(DataUtils.Retrieve("Missing"));
    }
}
