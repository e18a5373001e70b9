/*
 * Checks the filter DTO factory that PanelHost resolves from Unity against the layer infos of
 * Host.FiltersInfo, where only Light, Color and Portrait have entries.
 */
using System;
using System.Linq;
using Common.Infrastructure.Enums;
using Host;
using Xunit;

namespace RightPanel.Tests
{
    public class FiltersDTOFactoryTests
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so each test gets its own host.
        /// </summary>
        private readonly PanelHost _host = new PanelHost();

        [Fact]
        public void CreateFilterBuildsTheTreeAndGetFilterNameFallsBackToTheEnumName()
        {
            var light = _host.FiltersDTOFactory.CreateFilter(FilterType.Light);
            var portrait = _host.FiltersDTOFactory.CreateFilter(FilterType.Portrait);

            // Light's groups list Exposure, Contrast and then Exposure, Shadows. Both Exposure
            // effects are kept, and the expected order is not the groups' plain concatenation.
            Assert.Equal(new[] { "Exposure", "Exposure", "Contrast", "Shadows" }, light.Effects.Select(x => x.EffectName));
            // A second CreateFilter builds new effect objects rather than sharing them.
            Assert.NotSame(light.Effects[0], _host.FiltersDTOFactory.CreateFilter(FilterType.Light).Effects[0]);
            Assert.Null(light.SubFilters);
            Assert.Equal(0u, portrait.LayerId);
            // The sub-filter's LayerId is its parent's ID, while the top-level filter's LayerId is
            // 0.
            Assert.Equal(portrait.ID, Assert.Single(portrait.SubFilters).LayerId);
            Assert.NotEqual(portrait.ID, portrait.SubFilters[0].ID);
            Assert.Equal("Face Light", portrait.SubFilters[0].Name);
            Assert.Equal("Portrait", _host.FiltersDTOFactory.GetFilterName(FilterType.Portrait));
            // Crop has no entry in FiltersInfo, so its name falls back to the enum name.
            Assert.Equal("Crop", _host.FiltersDTOFactory.GetFilterName(FilterType.Crop));
        }

        [Fact]
        public void CreateFilterOfAnUnknownTypeThrows()
        {
            // Mask has no entry either, but CreateFilter throws instead of falling back.
            Assert.Throws<ArgumentException>(() => _host.FiltersDTOFactory.CreateFilter(FilterType.Mask));
        }
    }
}
