/*
 * Checks that WhenAnyValue sees a ReactiveUI property of the activity indicator, driven by its On
 * and Off calls.
 */
using System;
using System.Collections.Generic;
using ReactiveUI;
using Xunit;

namespace TALTENEX.Tests.AlreTor
{
    public class ReactiveAttributeTests
    {
        [Fact]
        public void A_Reactive_property_is_seen_by_WhenAnyValue_once_per_change()
        {
            var model = new ActivityIndicatorModel();
            var seen = new List<bool?>();
            using var _ = model.WhenAnyValue(m => m.IsOn).Subscribe(seen.Add);

            model.On("list");
            model.On("list");
            model.Off("list");

            // WhenAnyValue emits the current value on subscribe, so the leading null comes before
            // one value for each of the three calls.
            Assert.Equal(new bool?[] { null, true, false, null }, seen);
        }
    }
}
