/*
 * Checks that an EqBandValueProperty groups its frequency, Q and gain sub-properties and passes
 * their reports up as its own. xUnit builds a new instance for each test, so each test starts with
 * a fresh band and an empty list of names.
 */
using System.Collections.Generic;
using Braveren.AppFramework;
using Braveren.AppFramework.WPF;
using Xunit;

namespace AfWPFTools.Tests
{
    public class EqBandTests
    {
        private readonly EqBandValueProperty _band = new EqBandValueProperty { IsDummy = true };
        private readonly List<string> _bandChanges = new List<string>();

        public EqBandTests()
        {
            // Every report must arrive with the band as sender, not the sub-property that started
            // it, and the names are kept in order.
            _band.ChangeEvent += (sender, name) =>
            {
                Assert.Same(_band, sender);
                _bandChanges.Add(name);
            };
        }

        [Fact]
        public void GroupsItsThreeSubProperties()
        {
            Assert.Equal(new[] { _band.ValueFreq, _band.ValueQ, _band.ValueGain }, _band.ValuePropertyList);
            Assert.All(_band.ValuePropertyList, p => Assert.Same(_band, p.Parent));
        }

        [Fact]
        public void SubPropertyValueChangeReachesTheBand()
        {
            ((ValuePropertyDouble)_band.ValueGain).Value = 0.5;

            Assert.Equal(new[] { "Value" }, _bandChanges);
        }

        [Fact]
        public void EachChangingReportReachesTheBandOnce()
        {
            // The band's Changing follows the latest report: one false turns it false while ValueQ
            // is still true, and each of the three reports arrives once.
            _band.ValueFreq.Changing = true;
            _band.ValueQ.Changing = true;
            Assert.True(_band.Changing);

            _band.ValueFreq.Changing = false;
            Assert.False(_band.Changing);

            Assert.Equal(new[] { "Changing", "Changing", "Changing" }, _bandChanges);
        }

        [Fact]
        public void FromSubPropertyFindsTheBandOrNull()
        {
            Assert.Same(_band, EqBandValueProperty.FromSubProperty(_band.ValueQ));
            // A bag that belongs to no band gives null.
            Assert.Null(EqBandValueProperty.FromSubProperty(new ValuePropertyBag("bag")));
        }
    }
}
