/*
 * Exercises the adapter's type lookup, lists of values and attribute mappings against gateway
 * sites set up per test name. Most tests call GetTypeAndSubtypes for each wanted type before
 * GetMappingPropertiesForAllTypes, and the tests expect mappings only for the types requested that
 * way. The Mappings, Fill and Values helpers carry mapping levels into CreateItem, Revise and
 * GetValuesOfMappedProperties and turn the results back into a name-to-value dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.TcGateway.Basic;
using Siemens.Automation.TcGateway.TcAdapter;
using Xunit;

namespace TcAdapter.Tests
{
    /// <summary>
    /// Types and subtypes, lists of values and mapped attributes.
    /// </summary>
    public class MappingTests
    {
        [Fact]
        public void TypesComeWithTheirSubtypesSortedByDisplayName()
        {
            var adapter = Gateway.Connect("types");

            var libraries = adapter.GetTypeAndSubtypes("T4TiaLibrary");
            var projects = adapter.GetTypeAndSubtypes("T4TiaProject");

            // The expected values are sorted by display name: "Drive Library" comes before "TIA
            // Library", so the drive library's key must come first even though the base type was
            // the one asked for.
            Assert.Equal(new[] { "Drive Library", "TIA Library" }, libraries.Values);
            Assert.Equal("T4TiaDriveLibrary", libraries.Keys.First());
            Assert.Equal(new[] { "T4TiaPlantProject", "T4TiaProject" }, projects.Keys);
        }

        [Fact]
        public void ListOfValuesOfAPropertyOwnOrInherited()
        {
            var adapter = Gateway.Connect("lov");

            var vendors = adapter.FetchLovData("T4TiaDriveLibrary", "t4tia_vendor");

            // ListOfValues is compared as objects and the display values as strings, so the raw
            // values must come back as strings too.
            Assert.Equal(new object[] { "Siemens", "Festo", "SEW" }, vendors.ListOfValues);
            Assert.Equal(new[] { "Siemens", "Festo", "SEW" }, vendors.ListOfDisplayValues);
            Assert.Equal(new[] { "Siemens AG", "Festo SE", "SEW-Eurodrive" }, vendors.ListOfDescriptions);
        }

        [Fact]
        public void ListLongerThanAPageComesWhole()
        {
            // Builds 5001 entries, "Plant 1" to "Plant 5001", for the listed attribute; the test
            // name says this is longer than one page, and the same array serves as both values and
            // display values.
            var values = Enumerable.Range(1, 5001).Select(i => "Plant " + i).ToArray();
            Gateway.Site("lov-pages").AddListOfValues("T4TiaProject", "t4tia_plant", 1, values, values);
            var adapter = Gateway.Connect("lov-pages");

            var plants = adapter.FetchLovData("T4TiaProject", "t4tia_plant");

            // Equality over the whole array fails if any page is dropped, repeated or reordered.
            Assert.Equal(values, plants.ListOfDisplayValues);
        }

        [Fact]
        public void PropertyWithoutAListIsALovDataError()
        {
            var adapter = Gateway.Connect("lov-none");

            // Asking for the list of a property that has none must throw rather than return an
            // empty list.
            Assert.Equal("LovDataError", Assert.Throws<TcGatewayAdapterException>(() => adapter.FetchLovData("T4TiaProject", "t4tia_plant")).MessageId);
        }

        [Fact]
        public void MappingsGiveEachLevelFromTwoAndThreePartPaths()
        {
            var library = Mappings(Gateway.Connect("mappings"))["T4TiaLibrary"];

            // ToDictionary throws on a repeated level, so this line also checks that each mapping
            // level appears only once.
            var levels = library.ToDictionary(p => p.PropertyMappingLevel);
            // The indexes 0 and 1 rely on the item-level properties keeping their mapped order,
            // vendor before weight.
            var vendor = levels[TcPropertyMappingLevel.ItemLevel].MappedPropertiesList[0];
            var weight = levels[TcPropertyMappingLevel.ItemLevel].MappedPropertiesList[1];
            var voltage = Assert.Single(levels[TcPropertyMappingLevel.ItemRevisionLevel].MappedPropertiesList);

            // Four entries, one for each of the item, item master form, item revision and item
            // revision master form levels.
            Assert.Equal(4, library.Count);
            Assert.Equal("TIA Library", levels[TcPropertyMappingLevel.ItemLevel].DisplayName);
            Assert.Equal("T4TiaLibrary Master", levels[TcPropertyMappingLevel.ItemMasterFormLevel].Name);
            Assert.Equal("t4tia_catalog_no", Assert.Single(levels[TcPropertyMappingLevel.ItemMasterFormLevel].MappedPropertiesList).Name);
            Assert.Equal("T4TiaLibraryRevision", levels[TcPropertyMappingLevel.ItemRevisionLevel].Name);
            Assert.Equal(TcMappedAttributeType.BoolType, Assert.Single(levels[TcPropertyMappingLevel.ItemRevisionMasterFormLevel].MappedPropertiesList).PropertyType);
            // Checks several flags in one tuple comparison; a mismatch reports the whole tuple.
            Assert.Equal(("Vendor", true, false, false, 32), (vendor.DisplayName, vendor.IsRequired, vendor.IsReadOnly, vendor.IsCompoundProperty, vendor.MaxFieldLength));
            Assert.Equal(("Weight", TcMappedAttributeType.IntType, true, "0", "500"), (weight.DisplayName, weight.PropertyType, weight.IsCompoundProperty, weight.LowerBound, weight.UpperBound));
            Assert.True(voltage.IsReadOnly);
        }

        [Fact]
        public void ArraysReferencesHiddenPropertiesAndTypesNotAskedForAreLeftOut()
        {
            var mappings = Mappings(Gateway.Connect("left-out"));

            // Collects every mapped property name across all types and levels in ordinal order, so
            // any array, reference or hidden property that slipped through would show up as an
            // extra name.
            var names = mappings.Values.SelectMany(l => l).SelectMany(p => p.MappedPropertiesList).Select(p => p.Name).OrderBy(n => n, StringComparer.Ordinal);

            // Only the two types requested through Mappings may appear as keys, even if the site
            // maps others.
            Assert.Equal(new[] { "T4TiaLibrary", "T4TiaProject" }, mappings.Keys.OrderBy(k => k, StringComparer.Ordinal));
            Assert.Equal(new[] { "t4tia_approved", "t4tia_catalog_no", "t4tia_commissioned", "t4tia_length", "t4tia_plant", "t4tia_vendor", "t4tia_voltage", "t4tia_weight" }, names);
        }

        [Fact]
        public void RangeListGivesItsLimitsAndOtherListsTheirUsage()
        {
            var library = Mappings(Gateway.Connect("ranges"))["T4TiaLibrary"];

            var properties = library.SelectMany(p => p.MappedPropertiesList).ToDictionary(p => p.Name);
            var range = properties["t4tia_voltage"].LovAttributeValue;

            Assert.Equal(ListofValuesUsage.RangeUsage, range.LOVUsage);
            // The limits are compared as boxed objects, so they must come back as ints with the
            // values 24 and 690.
            Assert.Equal(new object[] { 24, 690 }, new[] { range.LowerLimit, range.UpperLimit });
            // A plain list of values reports a usage of 0 and no limits; a property with no list
            // at all gets a null list object instead.
            Assert.Equal(0, (int)properties["t4tia_vendor"].LovAttributeValue.LOVUsage);
            Assert.Null(properties["t4tia_vendor"].LovAttributeValue.LowerLimit);
            Assert.Null(properties["t4tia_catalog_no"].LovAttributeValue);
        }

        [Fact]
        public void BrokenMappingOnAListedTypeWarns()
        {
            Gateway.Site("broken").AddAttrMapping("T4TiaProject", "Item/t4tia_missing", false, true);
            var adapter = Gateway.Connect("broken");
            // With only the library type requested, the broken project mapping is not read and
            // mapping retrieval still succeeds.
            adapter.GetTypeAndSubtypes("T4TiaLibrary");
            Assert.Contains("T4TiaLibrary", adapter.GetMappingPropertiesForAllTypes().Keys);
            adapter.GetTypeAndSubtypes("T4TiaProject");

            // Once the project type is requested, its missing attribute makes the same call fail
            // with a warning rather than an exception.
            Assert.Equal("GetMappingAttributesError", Assert.Throws<TcGatewayAdapterWarning>(() => adapter.GetMappingPropertiesForAllTypes()).MessageId);
        }

        [Fact]
        public void CreateAndReviseSetMappedValuesOnAllLevels()
        {
            var adapter = Gateway.Connect("values");
            var library = Gateway.CreateItem(adapter, "Motor");
            // Only the archive path is reused from the helper-created item; the item itself is
            // created again under a fixed id and revision A.
            var item = new TcGatewayObject { ItemId = "004711", RevisionId = "A", Name = "Motor", TeamcenterType = "T4TiaLibrary", ArchiveFilePath = library.ArchiveFilePath };
            item.AdditionalProperties = Fill(Mappings(adapter)["T4TiaLibrary"], "Festo", 12, "C-1", true);
            adapter.CreateItem(item);
            var revision = new TcGatewayObject { ItemId = "004711", PreviousRevisionId = "A", RevisionId = "B", Name = "Motor", TeamcenterType = "T4TiaLibrary", ArchiveFilePath = library.ArchiveFilePath };
            revision.AdditionalProperties = Fill(Mappings(adapter)["T4TiaLibrary"], "SEW", 15, "C-2", false);
            adapter.Revise(revision);

            // Passing only an item id reads the item-level values, while the two later calls add a
            // revision id to read the values of each revision.
            var itemValues = Values(adapter.GetValuesOfMappedProperties(new TcGatewayObject { ItemId = "004711", AdditionalProperties = Mappings(adapter)["T4TiaLibrary"] }));
            var revisionA = Values(adapter.GetValuesOfMappedProperties(new TcGatewayObject { ItemId = "004711", RevisionId = "A", AdditionalProperties = Mappings(adapter)["T4TiaLibrary"] }));
            var revisionB = Values(adapter.GetValuesOfMappedProperties(new TcGatewayObject { ItemId = "004711", RevisionId = "B", AdditionalProperties = Mappings(adapter)["T4TiaLibrary"] }));

            // The item-level values must reflect the revise call ("SEW", 15, "C-2"), not the
            // values given at creation.
            Assert.Equal(new object[] { "SEW", 15, "C-2" }, new[] { itemValues["t4tia_vendor"], itemValues["t4tia_weight"], itemValues["t4tia_catalog_no"] });
            // The approved flag is kept per revision: true on A and false on B.
            Assert.Equal(true, revisionA["t4tia_approved"]);
            Assert.Equal(false, revisionB["t4tia_approved"]);
        }

        [Fact]
        public void UnsetMappedValuesAreLeftEmptyOnCreateAndRevise()
        {
            var adapter = Gateway.Connect("unset");
            var library = new TcGatewayObject { ItemId = "004711", RevisionId = "A", Name = "Motor", TeamcenterType = "T4TiaLibrary", AdditionalProperties = Mappings(adapter)["T4TiaLibrary"], ArchiveFilePath = Gateway.WriteFile("Motor.zal16", "motor") };
            adapter.CreateItem(library);
            adapter.Revise(new TcGatewayObject { ItemId = "004711", PreviousRevisionId = "A", RevisionId = "B", Name = "Motor", TeamcenterType = "T4TiaLibrary", AdditionalProperties = Mappings(adapter)["T4TiaLibrary"], ArchiveFilePath = library.ArchiveFilePath });

            // Every mapped value is null after the round trip, so the Values helper filters all of
            // them out and the dictionary is empty.
            Assert.Empty(Values(adapter.GetValuesOfMappedProperties(new TcGatewayObject { ItemId = "004711", RevisionId = "B", AdditionalProperties = Mappings(adapter)["T4TiaLibrary"] })));
        }

        [Fact]
        public void FloatValueIsReadBack()
        {
            var adapter = Gateway.Connect("float");
            var project = new TcGatewayObject { ItemId = "004711", RevisionId = "A", Name = "Plant", Type = VersionedObjectType.ProjectObject, TeamcenterType = "T4TiaProject", ArchiveFilePath = Gateway.WriteFile("Plant.zap16", "plant") };
            project.AdditionalProperties = Mappings(adapter)["T4TiaProject"];
            project.AdditionalProperties.SelectMany(l => l.MappedPropertiesList).Single(p => p.Name == "t4tia_length").Value = 12.5f;
            adapter.CreateItem(project);

            var values = Values(adapter.GetValuesOfMappedProperties(new TcGatewayObject { ItemId = "004711", AdditionalProperties = Mappings(adapter)["T4TiaProject"] }));

            // Assert.Equal compares boxed objects here, so the value must come back as a float; a
            // double 12.5 would not be equal.
            Assert.Equal(12.5f, values["t4tia_length"]);
        }

        [Fact]
        public void ValuesOfAMissingItemOrRevisionAreNotPresentErrors()
        {
            var adapter = Gateway.Connect("values-missing");
            var library = Mappings(adapter)["T4TiaLibrary"];

            // An unknown item id gives the item error; the second call expects item 000100 to be
            // found but not its revision B, and so gives the revision error.
            Assert.Equal("TcItemNotPresentError", Assert.Throws<TcGatewayAdapterException>(() => adapter.GetValuesOfMappedProperties(new TcGatewayObject { ItemId = "999999", AdditionalProperties = library })).MessageId);
            Assert.Equal("TcItemRevisionNotPresentError", Assert.Throws<TcGatewayAdapterException>(() => adapter.GetValuesOfMappedProperties(new TcGatewayObject { ItemId = "000100", RevisionId = "B", AdditionalProperties = library })).MessageId);
        }

        /// <summary>
        /// Requests both test types first, so that GetMappingPropertiesForAllTypes returns a
        /// dictionary keyed by those type names.
        /// </summary>
        private static Dictionary<string, List<ITcAdditionalProperties>> Mappings(TcAdapterManager adapter)
        {
            adapter.GetTypeAndSubtypes("T4TiaLibrary");
            adapter.GetTypeAndSubtypes("T4TiaProject");
            return adapter.GetMappingPropertiesForAllTypes();
        }

        /// <summary>
        /// Sets the value of every mapped property in place and returns the same list; names not in
        /// the table get null from GetValueOrDefault, so any earlier value on them is cleared.
        /// </summary>
        private static List<ITcAdditionalProperties> Fill(List<ITcAdditionalProperties> levels, string vendor, int weight, string catalogNumber, bool approved)
        {
            var values = new Dictionary<string, object> { { "t4tia_vendor", vendor }, { "t4tia_weight", weight }, { "t4tia_catalog_no", catalogNumber }, { "t4tia_approved", approved } };
            foreach (var property in levels.SelectMany(l => l.MappedPropertiesList))
            {
                property.Value = values.GetValueOrDefault(property.Name);
            }

            return levels;
        }

        private static Dictionary<string, object> Values(List<ITcAdditionalProperties> levels)
        {
            // Leaves out null values so that unset properties are absent rather than present with
            // null; a property name repeated across levels would make ToDictionary throw.
            return levels.SelectMany(l => l.MappedPropertiesList).Where(p => p.Value != null).ToDictionary(p => p.Name, p => p.Value);
        }
    }
}
