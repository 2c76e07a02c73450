using Xunit;
namespace ZENSANIA.BPM.WinUI.Tests
{
    public class SmokeTests { [Fact] public void Builds() { Assert.True(true); } }
}
