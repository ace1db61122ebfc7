/*
 * Exercises the model types one at a time: value properties and their change reports, bags and
 * parents, triggers, preset sorting, locking, the published-interface registry and string lookup.
 * Names from the change callback and from PropertyChanged go into two separate lists, so each test
 * can check both paths.
 */
using System.Collections.Generic;
using System.Linq;
using Braveren.AppFramework;
using Braveren.AppFramework.WPF;
using Xunit;

namespace AfWPFTools.Tests
{
    public class ModelTests
    {
        private readonly List<string> _changes = new List<string>();
        private readonly List<string> _notified = new List<string>();

        private ValuePropertyDouble NewDouble()
        {
            // The fifth argument is the default that the reset test expects back (5), and the
            // callback records each reported name in _changes.
            var property = new ValuePropertyDouble("d", "", 0, 10, 5, true, true, false, null, (sender, name) => _changes.Add(name));
            property.PropertyChanged += (sender, e) => _notified.Add(e.PropertyName);
            return property;
        }

        [Fact]
        public void ValueChangeNotifiesOnceAndOnlyWhenReal()
        {
            var property = NewDouble();

            property.Value = 7;
            // Setting the same value again is no change, so both lists hold exactly one "Value".
            property.Value = 7;

            Assert.Equal(new[] { "Value" }, _changes);
            Assert.Equal(new[] { "Value" }, _notified);
        }

        [Fact]
        public void ChangingReportsChanging()
        {
            NewDouble().Changing = true;

            Assert.Equal(new[] { "Changing" }, _changes);
        }

        [Fact]
        public void ResetValueToDefaultRestoresTheDefault()
        {
            var property = NewDouble();
            property.Value = 7;

            property.ResetValueToDefault();

            Assert.Equal(5, property.Value);
        }

        [Fact]
        public void AddAndAddPropertySetParentAndFillTheList()
        {
            var bag = new ValuePropertyBag("bag");
            var first = NewDouble();
            var second = new ValuePropertyLabel("l", "");

            bag.Add(first);
            bag.AddProperty(second);

            Assert.Equal(new ValuePropertyBase[] { first, second }, bag.ValuePropertyList);
            Assert.Same(bag, first.Parent);
            Assert.Same(bag, second.Parent);
        }

        [Fact]
        public void TriggerReportsTrigger()
        {
            new ValuePropertyTrigger("t", "", "Go", true, true, false, null, (sender, name) => _changes.Add(name)).Trigger();

            Assert.Equal(new[] { "Trigger" }, _changes);
        }

        [Fact]
        public void PresetsComparerPutsTheCustomPresetLast()
        {
            var presets = new[] { 30.0, -1, 24, 25 }
                .Select(v => new ValuePropertyPreset<double> { Value = v, IsCustom = v < 0 }).ToList();

            // Non-custom presets sort ascending and the custom one (-1 here) goes last: 30, -1,
            // 24, 25 becomes 24, 25, 30, -1.
            presets.Sort(new PresetsComparer<double>().Compare);

            Assert.Equal(new[] { 24.0, 25, 30, -1 }, presets.Select(p => p.Value));
        }

        [Fact]
        public void PropertyLockingPointsBackFromEachProperty()
        {
            var locking = new PropertyLocking(NewDouble(), NewDouble());

            Assert.All(locking.LockedProperties, p => Assert.Same(locking, p.PropertyLocking));
        }

        [Fact]
        public void PublicInterfaceGetsWhatWasPublished()
        {
            // Get returns null before anything of that type is published. It is reached through
            // static calls, so this holds only while no earlier test has published a ModelTests.
            Assert.Null(PublicInterface.Get<ModelTests>());
            PublicInterface.Publish(this);
            Assert.Same(this, PublicInterface.Get<ModelTests>());
        }

        [Fact]
        public void StringTranslatorReadsTheTableOrReturnsTheKey()
        {
            Assert.Equal("Lock", StringTranslator.GetString("AppFramework_AfWPF_SkinPackageDefault_SettingsExpanderControl_ButtonLock_DefaultToolTipText"));
            // A key missing from the table comes back unchanged.
            Assert.Equal("no such key", StringTranslator.GetString("no such key"));
        }
    }
}
