/*
 * Checks that the Strings resources, read the way the page reads them, hold exactly the five
 * column header keys with their English text under both the invariant and the de-DE UI culture.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Threading;
using Xunit;

namespace ComboLookup.Tests
{
    public class StringsTests
    {
        /// <summary>
        /// Reads the resource set as Page.LoadLocalStrings does; its keys are the column headers
        /// that Page.xaml looks up as StaticResource.
        /// </summary>
        private static Dictionary<string, object> ReadAsPageDoes()
        {
            // Passing true for tryParents lets a culture with no resource set of its own fall back
            // through its parent cultures to the neutral resources.
            ResourceSet resourceSet = Resources.Strings.ResourceManager.GetResourceSet(CultureInfo.CurrentUICulture, true, true);
            Dictionary<string, object> resources = new Dictionary<string, object>();
            IDictionaryEnumerator en = resourceSet.GetEnumerator();
            while (en.MoveNext())
            {
                // Dictionary.Add throws on a repeated key rather than overwriting it.
                resources.Add(en.Key.ToString(), en.Value);
            }
            return resources;
        }

        [Theory]
        [InlineData("")]
        [InlineData("de-DE")]
        public void ResourceSetHoldsTheColumnHeaders(string cultureName)
        {
            CultureInfo saved = Thread.CurrentThread.CurrentUICulture;
            // An empty name gives the invariant culture.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(cultureName);
            try
            {
                Dictionary<string, object> expected = new Dictionary<string, object>
                {
                    { "brandLabel", "Brand" },
                    { "typeLabel", "Type" },
                    { "engineLabel", "Engine" },
                    { "fuelLabel", "Fuel" },
                    { "cillindersLabel", "No. of cillinders" },
                };
                // The comparison covers every key and value, so an extra, missing or renamed
                // resource fails the test.
                Assert.Equal(expected, ReadAsPageDoes());
            }
            finally
            {
                // Restoring in finally keeps a failed assertion from leaving the changed culture
                // on this thread for later code.
                Thread.CurrentThread.CurrentUICulture = saved;
            }
        }
    }
}
