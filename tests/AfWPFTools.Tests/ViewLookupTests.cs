/*
 * Checks that an ActivateParameterProperty reports "ActivateParameter" as its
 * CustomizedControlType.
 */
using Braveren.AppFramework;
using Braveren.AppFramework.WPF;
using Xunit;

namespace AfWPFTools.Tests
{
    public class ViewLookupTests
    {
        [Fact]
        public void ActivateParameterPropertyAlwaysAsksForItsView()
        {
            var property = new ActivateParameterProperty("a", "", true, true, true, false, "check", null);

            Assert.Equal("ActivateParameter", property.CustomizedControlType);
        }

    }
}
