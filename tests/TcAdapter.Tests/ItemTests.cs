/*
 * These tests drive TcAdapterManager against sites of their own, mostly creating items through
 * Gateway.CreateItem, which gives each item revision A, dataset version 1 and a file containing
 * the item's name. They check ids, versions, revisions, check-out state as seen by two users,
 * fetch, search, properties, deletion and the error ids of refused operations. Several tests rely
 * on an item 000100 named Conveyor that already exists on the site, is released and is owned by
 * reviewer. Some tests open a separate SOA Connection through LogIn to change server state in ways
 * the adapter does not, such as adding a second dataset or removing a relation. Most failure tests
 * also check that no item is left behind.
 */
using System.IO;
using System.Linq;
using Siemens.Automation.TcGateway.Basic;
using Siemens.Automation.TcGateway.TcAdapter;
using Teamcenter.Services.Strong.Core._2006_03.DataManagement;
using Teamcenter.Services.Strong.Query._2008_06.SavedQuery;
using Teamcenter.Soa.Client;
using Teamcenter.Soa.Client.Model;
using Xunit;
using CadDataManagement = Teamcenter.Services.Strong.Cad._2008_03.DataManagement;

namespace TcAdapter.Tests
{
    /// <summary>
    /// Items, versions, revisions, check-out and in, fetch, search, properties and deletion.
    /// </summary>
    public class ItemTests
    {
        [Fact]
        public void NewIdsComeFromTheSite()
        {
            var adapter = Gateway.Connect("ids");

            // These ids are not used for an item, but the CreateItem below draws the next ones, so
            // the asserts show consecutive ids: 001000 here, then 001001 for Motor.
            var ids = adapter.GetItemIdAndRevisionId("T4TiaLibrary");
            var library = Gateway.CreateItem(adapter, "Motor");

            Assert.Equal("001000", ids["ItemId"]);
            Assert.Equal("A", ids["RevisionId"]);
            Assert.Equal("001001", library.ItemId);
            // Only ItemId and TeamcenterType are set, and the revision that follows A is B.
            Assert.Equal("B", adapter.GetNextRevisionId(new TcGatewayObject { ItemId = library.ItemId, TeamcenterType = "T4TiaLibrary" }).UniqueRevisionId);
        }

        [Fact]
        public void CreateItemInABrowsedFolderWithProjects()
        {
            var adapter = Gateway.Connect("create");
            var projects = adapter.GetProjects();
            var home = adapter.GetTeamCenterFolderHierarchy(null);
            // Takes the first child of Home rather than Home itself, so creation goes into a
            // folder found by browsing.
            var libraries = adapter.GetTeamCenterFolderHierarchy(home).Children[0];
            var ids = adapter.GetItemIdAndRevisionId("T4TiaLibrary");
            // Project takes the whole dictionary from GetProjects, so the item is related to every
            // project the user sees, which is P100 alone.
            var library = new TcGatewayObject { ItemId = ids["ItemId"], RevisionId = "A", Name = "Motor", TeamcenterType = "T4TiaLibrary", FolderId = libraries.FolderUniqueId, Project = projects, ArchiveFilePath = Gateway.WriteFile("Motor.zal16", "motor") };

            // The first dataset version of a new item is "1".
            var version = adapter.CreateItem(library);

            Assert.Equal("1", version.DatasetVersionId);
            Assert.True(adapter.IsItemExists(library.ItemId));
            Assert.Equal(new[] { "P100" }, adapter.GetRelatedTcProjects(library));
            Assert.Empty(adapter.GetRelatedTcProjects(Gateway.CreateItem(adapter, "Pump")));
        }

        [Fact]
        public void SaveVersionAndDeleteTheLatestAgain()
        {
            var adapter = Gateway.Connect("version");
            var library = Gateway.CreateItem(adapter, "Motor");
            adapter.CheckOut(library);
            // Check-out comes first, and the new content goes into a fresh temp folder under the
            // same file name.
            library.ArchiveFilePath = Gateway.WriteFile("Motor.zal16", "motor, second");

            var version = adapter.CreateVersion(library);

            Assert.Equal("2", version.DatasetVersionId);
            Assert.Equal("2", adapter.GetLatestVersionNumber(library).DatasetVersionId);
            Assert.Equal(2, adapter.GetTotalDatasetVersionCount(library));
            // After version 2 is removed, the test expects "1" back, and the count drops from 2 to
            // 1.
            Assert.Equal("1", adapter.DeleteLatestDatasetVersion(library));
            Assert.Equal(1, adapter.GetTotalDatasetVersionCount(library));
        }

        [Fact]
        public void ReviseMakesTheNextRevisionWithItsOwnDataset()
        {
            var adapter = Gateway.Connect("revise");
            var library = Gateway.CreateItem(adapter, "Motor");
            // PreviousRevisionId names revision A as the base, and revision B carries its own file
            // and comment.
            var revision = new TcGatewayObject { ItemId = library.ItemId, PreviousRevisionId = "A", RevisionId = "B", Name = "Motor", TeamcenterType = "T4TiaLibrary", Comment = "Second", ArchiveFilePath = Gateway.WriteFile("Motor.zal16", "motor B") };

            // Revision B's dataset starts again at version "1".
            var version = adapter.Revise(revision);
            var information = adapter.GetRevisionInformation(revision);

            Assert.Equal("1", version.DatasetVersionId);
            Assert.True(adapter.IsRevisionExists(library.ItemId, "B"));
            Assert.Equal("Second", information.Comments);
            Assert.Equal("T4TiaLibrary", information.TeamcenterType);
            Assert.Equal("TIA Library Revision", information.TeamcenterRevisionType);
            Assert.Equal("B", information.UniqueRevisionId);
        }

        [Fact]
        public void CheckOutAndInAsSeenByTheUserAndAnother()
        {
            var adapter = Gateway.Connect("checkout");
            // A second user on the same site, whose default password is "reviewer1".
            var other = Gateway.Connect("checkout", "reviewer");
            var library = Gateway.CreateItem(adapter, "Motor");

            adapter.CheckOut(library);
            // The other user's query throws a warning instead of returning true, and the warning
            // is kept for the assert at the end.
            var warning = Assert.Throws<TcGatewayAdapterWarning>(() => other.IsCheckOutByDifferentUser(library));
            Assert.True(adapter.IsCheckOutByCurrentLoggedInUser(library));
            Assert.False(adapter.IsCheckOutByDifferentUser(library));
            adapter.CheckIn(library);
            Assert.False(adapter.IsCheckOutByCurrentLoggedInUser(library));
            // The enum value cast to int selects check-out at revision level rather than dataset
            // level.
            Assert.True(adapter.CheckOutItemOrRevision(library, (int)CheckOutOrCheckIn.RevisionTypeObject));
            adapter.CheckInItemOrRevision(library, (int)CheckOutOrCheckIn.RevisionTypeObject);
            adapter.CheckOut(library);
            // Cancelling after a fresh check-out leaves the object not checked out, as the final
            // assert shows.
            adapter.CancelCheckOut(library);

            Assert.Equal("TcLibraryCheckOutByOtherUser", warning.MessageId);
            Assert.False(adapter.IsCheckOutByCurrentLoggedInUser(library));
        }

        [Fact]
        public void ChangeByAnotherUserOfACheckedOutDatasetFails()
        {
            var adapter = Gateway.Connect("locked");
            var other = Gateway.Connect("locked", "reviewer");
            var project = Gateway.CreateItem(adapter, "Plant", VersionedObjectType.ProjectObject);
            adapter.CheckOut(project);

            Assert.Equal("TcProjectCheckOutByOtherUser", Assert.Throws<TcGatewayAdapterWarning>(() => other.IsCheckOutByDifferentUser(project)).MessageId);
            // While engineer holds the check-out, reviewer cannot save a version.
            Assert.Equal("CreateVersionError", Assert.Throws<TcGatewayAdapterException>(() => other.CreateVersion(project)).MessageId);
        }

        [Fact]
        public void FetchCopiesTheFileIntoTheGivenFolder()
        {
            var adapter = Gateway.Connect("fetch");
            var library = Gateway.CreateItem(adapter, "Motor");
            // ArchiveFilePath changes meaning here: CreateItem read it as a file, while
            // FetchObject treats it as the folder to copy into.
            library.ArchiveFilePath = Directory.CreateTempSubdirectory("tc-fetch").FullName;

            var version = adapter.FetchObject(library);

            Assert.Equal("1", version.DatasetVersionId);
            Assert.Equal("Motor.zal16", version.DataSetFileName);
            // The content is "Motor" because CreateItem writes the item name as the file's text.
            Assert.Equal("Motor", File.ReadAllText(Path.Combine(library.ArchiveFilePath, "Motor.zal16")));
        }

        [Fact]
        public void SearchFindsItemsAndTheirRevisions()
        {
            var adapter = Gateway.Connect("search");
            var motor = Gateway.CreateItem(adapter, "Motor");
            Gateway.CreateItem(adapter, "Plant", VersionedObjectType.ProjectObject);
            // Revision B reuses A's archive file.
            adapter.Revise(new TcGatewayObject { ItemId = motor.ItemId, PreviousRevisionId = "A", RevisionId = "B", Name = "Motor", TeamcenterType = "T4TiaLibrary", ArchiveFilePath = motor.ArchiveFilePath });

            // ItemName holds wildcard patterns separated by semicolons. The result has one entry
            // per item, even though Motor has revisions A and B: 000100 from the site and Motor.
            var found = adapter.GetSearchResult(new TcGatewaySearchParams { ItemName = "mot*;conv*" });
            // TeamcenterTypes limits the search to projects, so only Plant matches.
            var projects = adapter.GetSearchResult(new TcGatewaySearchParams { TiaName = "*", TeamcenterTypes = new System.Collections.Generic.List<string> { "T4TiaProject" } });
            // Details come one per revision, ordered A then B.
            var details = adapter.GetSearchResultDetails(motor, string.Empty);

            Assert.Equal(new[] { "000100", motor.ItemId }, found.Select(o => o.ItemId).OrderBy(id => id));
            Assert.All(found, o => Assert.Equal(VersionedObjectType.LibraryObject, o.Type));
            Assert.Equal("Plant", Assert.Single(projects).Name);
            Assert.Equal(VersionedObjectType.ProjectObject, projects[0].Type);
            // An exact revision filter finds B and nothing for the missing C.
            Assert.Single(adapter.GetSearchResult(new TcGatewaySearchParams { ItemId = motor.ItemId, RevisionId = "B" }));
            Assert.Empty(adapter.GetSearchResult(new TcGatewaySearchParams { ItemId = motor.ItemId, RevisionId = "C" }));
            Assert.Equal(new[] { "A", "B" }, details.Select(d => d.TcGatewayObject.RevisionId));
            Assert.All(details, d => Assert.Equal(TeamcenterStatus.None, d.DatasetStatus));
        }

        [Fact]
        public void PropertiesOfAnOwnItemAndOfTheReleasedOne()
        {
            var adapter = Gateway.Connect("properties");
            var motor = Gateway.CreateItem(adapter, "Motor");
            // A hand-built object with only id, revision and name is enough to read the site's
            // existing item.
            var conveyor = new TcGatewayObject { ItemId = "000100", RevisionId = "A", Name = "Conveyor" };
            // T4TiaPlantProject is a second project type; the assert below expects Type to come
            // out as ProjectObject for it too.
            var plant = new TcGatewayObject { ItemId = adapter.GetItemIdAndRevisionId("T4TiaPlantProject")["ItemId"], RevisionId = "A", Name = "Plant", Type = VersionedObjectType.ProjectObject, TeamcenterType = "T4TiaPlantProject", ArchiveFilePath = Gateway.WriteFile("Plant.zap16", "plant") };
            adapter.CreateItem(plant);

            var own = adapter.GetItemObjectProperties(motor);
            var released = adapter.GetItemObjectProperties(conveyor);
            var revisionAndDataset = adapter.GetRevisionAndDatasetObjectProperties(conveyor);

            // The owner reads as full name followed by the user id in parentheses.
            Assert.Equal("Erika Engineer( engineer )", own.OwningUser);
            Assert.Equal("None", own.Status);
            Assert.Equal("First", own.Description);
            // The test expects NoAccess for the user's own unreleased item and ReadOrCopy for the
            // released one.
            Assert.Equal(TcReadWriteAccess.NoAccess, own.ReadWriteAccess);
            Assert.Equal("TIA Library", own.DisplayName);
            Assert.Equal("Released", released.Status);
            Assert.Equal(TcReadWriteAccess.ReadOrCopy, released.ReadWriteAccess);
            Assert.Equal("Rudi Reviewer( reviewer )", released.OwningUser);
            // The list holds the revision first and then the dataset, so index 1 is the dataset.
            Assert.Equal(new[] { "Released", "Released" }, revisionAndDataset.Select(p => p.Status));
            Assert.Equal("TIA Library Dataset", revisionAndDataset[1].DisplayName);
            Assert.Equal(VersionedObjectType.ProjectObject, adapter.GetItemObjectProperties(plant).Type);
            Assert.All(adapter.GetRevisionAndDatasetObjectProperties(plant), p => Assert.Equal(VersionedObjectType.ProjectObject, p.Type));
        }

        [Fact]
        public void DeleteRevisionThenItem()
        {
            var adapter = Gateway.Connect("delete");
            var library = Gateway.CreateItem(adapter, "Motor");
            // Validation of the freshly created item is expected to pass without throwing.
            adapter.ValidateSaveToItemObject(library);
            adapter.Revise(new TcGatewayObject { ItemId = library.ItemId, PreviousRevisionId = "A", RevisionId = "B", Name = "Motor", TeamcenterType = "T4TiaLibrary", ArchiveFilePath = library.ArchiveFilePath });

            // The revision is deleted before the item, and the existence check in between confirms
            // the first step on its own.
            adapter.DeleteItemRevision(new TcGatewayObject { ItemId = library.ItemId, RevisionId = "B", Name = "Motor" });
            Assert.False(adapter.IsRevisionExists(library.ItemId, "B"));
            adapter.DeleteItem(library);

            Assert.False(adapter.IsItemExists(library.ItemId));
            Assert.Empty(adapter.GetSearchResult(new TcGatewaySearchParams { ItemId = library.ItemId }));
        }

        [Fact]
        public void FacadeChecksExistenceStateAndCheckOut()
        {
            // The facade is connected by hand instead of through Gateway, and its AdapterInstance
            // serves both for the key exchange and, cast, for creating the item.
            var facade = new TeamcenterAdapterTest();
            var parameters = new System.Collections.Generic.Dictionary<string, string> { { "Server", Gateway.Address("facade") }, { "Instance", "tc" }, { "UserName", "engineer" } };
            Assert.True(facade.Connect(parameters, Gateway.EncryptPassword(facade.AdapterInstance, "engineer1")));
            var library = Gateway.CreateItem((TcAdapterManager)facade.AdapterInstance, "Motor");

            // The facade takes the level as an int cast from ObjectLevel.
            facade.PerformCheckout(library.ItemId, "A", VersionedObjectType.LibraryObject, (int)ObjectLevel.DatasetObject, "Motor");

            Assert.True(facade.IsExists(library));
            Assert.False(facade.IsExists(new TcGatewayObject { ItemId = "999999" }));
            // At dataset level the test expects the name of the user holding the check-out, and at
            // item level the status "None".
            Assert.Equal("Erika Engineer( engineer )", facade.ValidateState(VersionedObjectType.LibraryObject, (int)ObjectLevel.DatasetObject, library.ItemId, "Motor", "A"));
            Assert.Equal("None", facade.ValidateState(VersionedObjectType.LibraryObject, (int)ObjectLevel.Item, library.ItemId, "Motor"));
            Assert.Equal("Released", facade.GetRevisionObjectProperties("000100", "A", VersionedObjectType.LibraryObject, "Conveyor")["Status"]);
            Assert.Equal("1", facade.GetLatestDatasetVersion(library));
            Assert.Equal(1, facade.GetTotalDatasetVersionCount(library.ItemId, "A", VersionedObjectType.LibraryObject, "Motor"));
            facade.PerformCheckin(library.ItemId, "A", VersionedObjectType.LibraryObject, (int)ObjectLevel.DatasetObject, "Motor");
            Assert.Equal("None", facade.GetDatasetObjectProperties(library.ItemId, "A", VersionedObjectType.LibraryObject, "Motor")["Status"]);
            Assert.True(facade.Disconnect());
        }

        [Fact]
        public void UsedItemIdIsACreateItemErrorAndLeavesNothingBehind()
        {
            var adapter = Gateway.Connect("used-id");
            // 000100 is already taken on the site by Conveyor.
            var duplicate = new TcGatewayObject { ItemId = "000100", RevisionId = "A", Name = "Other", TeamcenterType = "T4TiaLibrary", ArchiveFilePath = Gateway.WriteFile("Other.zal16", "other") };

            Assert.Equal("CreateItemError", Assert.Throws<TcGatewayAdapterException>(() => adapter.CreateItem(duplicate)).MessageId);
            // The failed create leaves no Other item, and the existing Conveyor keeps its name.
            Assert.Empty(adapter.GetSearchResult(new TcGatewaySearchParams { ItemName = "Other" }));
            Assert.Equal("Conveyor", Assert.Single(adapter.GetSearchResult(new TcGatewaySearchParams { ItemId = "000100" })).Name);
        }

        [Fact]
        public void MappedValueThatDoesNotFitRollsTheItemBack()
        {
            var adapter = Gateway.Connect("misfit");
            // The value "heavy" cannot be read as IntType, so setting the mapped property fails.
            var weight = new TcProperty { Name = "t4tia_weight", PropertyType = TcMappedAttributeType.IntType, IsCompoundProperty = true, Value = "heavy" };
            var itemLevel = new TcAdditionalProperties { PropertyMappingLevel = TcPropertyMappingLevel.ItemLevel };
            itemLevel.MappedPropertiesList.Add(weight);
            var library = new TcGatewayObject { ItemId = "004711", RevisionId = "A", Name = "Motor", TeamcenterType = "T4TiaLibrary", AdditionalProperties = new System.Collections.Generic.List<ITcAdditionalProperties> { itemLevel }, ArchiveFilePath = Gateway.WriteFile("Motor.zal16", "motor") };

            Assert.Equal("SetPropertiesError", Assert.Throws<TcGatewayAdapterException>(() => adapter.CreateItem(library)).MessageId);
            // The item id was given explicitly, so its absence shows the created item was removed
            // again.
            Assert.False(adapter.IsItemExists("004711"));
        }

        [Theory]
        [InlineData("guest", "Motor.zal16", "UploadError")]
        [InlineData("engineer", null, "UploadError")]
        [InlineData("engineer", "Motor.zal16", "CreateItemError", "unbrowsed-folder")]
        public void FailedUploadOrFolderRollsTheItemBack(string user, string fileName, string messageId, string folderId = null)
        {
            var adapter = new TcAdapterManager();
            // Connecting as guest may raise a warning after the session is open, as the volume
            // test shows on another site, so warnings are swallowed and the create is still
            // attempted.
            try
            {
                Gateway.Connect(adapter, "rollback", user);
            }
            catch (TcGatewayAdapterWarning)
            {
            }

            // The rows cover a user who cannot upload, a missing archive path, and a FolderId
            // never returned by browsing.
            var library = new TcGatewayObject { ItemId = "004712", RevisionId = "A", Name = "Motor", TeamcenterType = "T4TiaLibrary", FolderId = folderId, ArchiveFilePath = fileName == null ? null : Gateway.WriteFile(fileName, "motor") };

            Assert.Equal(messageId, Assert.Throws<TcGatewayAdapterException>(() => adapter.CreateItem(library)).MessageId);
            Assert.False(adapter.IsItemExists("004712"));
        }

        [Fact]
        public void ReviseOfMissingItemsAndRevisionsAndOfAnExistingRevisionFails()
        {
            var adapter = Gateway.Connect("revise-errors");
            var library = Gateway.CreateItem(adapter, "Motor");

            // The three calls expect errors for an unknown item, an unknown base revision C, and a
            // target revision A that already exists.
            Assert.Equal("TcItemNotPresentError", Assert.Throws<TcGatewayAdapterException>(() => adapter.Revise(new TcGatewayObject { ItemId = "999999", PreviousRevisionId = "A", RevisionId = "B", Name = "Motor" })).MessageId);
            Assert.Equal("TcItemRevisionNotPresentError", Assert.Throws<TcGatewayAdapterException>(() => adapter.Revise(new TcGatewayObject { ItemId = library.ItemId, PreviousRevisionId = "C", RevisionId = "D", Name = "Motor" })).MessageId);
            Assert.Equal("TcItemRevisionPresentError", Assert.Throws<TcGatewayAdapterException>(() => adapter.Revise(new TcGatewayObject { ItemId = library.ItemId, PreviousRevisionId = "A", RevisionId = "A", Name = "Motor" })).MessageId);
        }

        [Fact]
        public void DatasetOfAnotherNameOrASecondDatasetIsRefused()
        {
            var adapter = Gateway.Connect("datasets");
            var motor = Gateway.CreateItem(adapter, "Motor");
            var pump = Gateway.CreateItem(adapter, "Pump");
            // A direct SOA session as the same user, used to change the site in a way the adapter
            // cannot.
            var administrator = LogIn("datasets");
            // Attaches a second T4TiaLibraryDataset named Pump to Pump's revision A.
            Cad(administrator).CreateOrUpdateParts(new[] { new CadDataManagement.PartInfo3 { ItemRevInput = { ItemRevision = (Teamcenter.Soa.Client.Model.Strong.ItemRevision)Revision(administrator, pump.ItemId) }, DatasetInput = new[] { new CadDataManagement.DatasetInfo3 { Name = "Pump", Type = "T4TiaLibraryDataset" } } } }, null);

            // The name Drive does not match the dataset Motor.
            Assert.Equal("TcDatasetInvalidError", Assert.Throws<TcGatewayAdapterException>(() => adapter.CheckOut(new TcGatewayObject { ItemId = motor.ItemId, RevisionId = "A", Name = "Drive" })).MessageId);
            var multiple = Assert.Throws<TcGatewayAdapterException>(() => adapter.CheckOut(pump));
            // Multiple datasets arrive under a generic id, with the specific reason carried in
            // HelpId.
            Assert.Equal("AdapterErrorWithHelp", multiple.MessageId);
            Assert.Equal("TcMultipleDatasetPresentError", multiple.HelpId);
        }

        [Fact]
        public void SaveToItemValidationNamesWhatIsWrong()
        {
            var adapter = Gateway.Connect("save-to-item");
            var motor = Gateway.CreateItem(adapter, "Motor");
            var plant = Gateway.CreateItem(adapter, "Plant", VersionedObjectType.ProjectObject);
            var bare = Gateway.CreateItem(adapter, "Bare");
            var administrator = LogIn("save-to-item");
            var bareRevision = Revision(administrator, bare.ItemId);
            // Removes the IMAN_specification relation between Bare's revision and the first object
            // attached through it, so Bare has no dataset to save to.
            Teamcenter.Services.Strong.Core.DataManagementService.getService(administrator).DeleteRelations(new[] { new Relationship { PrimaryObject = bareRevision, SecondaryObject = bareRevision.GetProperty("IMAN_specification").ModelObjectArrayValue[0], RelationType = "IMAN_specification" } });

            Assert.Equal("TiaDataSetNotAvailableError", SaveToItemError(adapter, bare.ItemId, "Bare", VersionedObjectType.LibraryObject));
            Assert.Equal("TcTypeMismatchError", SaveToItemError(adapter, motor.ItemId, "Motor", VersionedObjectType.ProjectObject));
            // A name mismatch gets a library-specific id, while the project case on the next line
            // gets the general one.
            Assert.Equal("DataSetNameMismatchErrorForLibrary", SaveToItemError(adapter, motor.ItemId, "Drive", VersionedObjectType.LibraryObject));
            Assert.Equal("DataSetNameMismatchError", SaveToItemError(adapter, plant.ItemId, "Factory", VersionedObjectType.ProjectObject));
        }

        [Fact]
        public void FileNotNamedAfterTheItemIsRefusedOnFetch()
        {
            var adapter = Gateway.Connect("wrong-file");
            // The file attached to Motor is named Valve.zal16.
            var library = Gateway.CreateItem(adapter, "Motor", VersionedObjectType.LibraryObject, "Valve.zal16");
            library.ArchiveFilePath = Directory.CreateTempSubdirectory("tc-fetch").FullName;

            Assert.Equal("InvalidFileAttachedToDataset", Assert.Throws<TcGatewayAdapterException>(() => adapter.FetchObject(library)).MessageId);
        }

        [Fact]
        public void CheckInOfAnObjectNotCheckedOutFails()
        {
            var adapter = Gateway.Connect("checkin");
            var library = Gateway.CreateItem(adapter, "Motor");

            // The library was never checked out.
            Assert.Equal("CheckInCheckOutError", Assert.Throws<TcGatewayAdapterException>(() => adapter.CheckIn(library)).MessageId);
        }

        /// <summary>
        /// Returns only the message id, and fails the calling test if validation does not throw.
        /// </summary>
        private static string SaveToItemError(TcAdapterManager adapter, string itemId, string name, VersionedObjectType type)
        {
            return Assert.Throws<TcGatewayAdapterException>(() => adapter.ValidateSaveToItemObject(new TcGatewayObject { ItemId = itemId, RevisionId = "A", Name = name, Type = type })).MessageId;
        }

        private static Connection LogIn(string siteName)
        {
            // Uses the same address and "tc" instance that Gateway passes to the adapter, so both
            // reach the same site.
            var connection = new Connection(Gateway.Address(siteName) + "/tc", null, null, null, null, false);
            Teamcenter.Services.Strong.Core.SessionService.getService(connection).Login("engineer", "engineer1", string.Empty, string.Empty, string.Empty, string.Empty);
            return connection;
        }

        private static Teamcenter.Services.Strong.Cad.DataManagementService Cad(Connection connection)
        {
            return Teamcenter.Services.Strong.Cad.DataManagementService.getService(connection);
        }

        private static ModelObject Revision(Connection connection, string itemId)
        {
            var queries = Teamcenter.Services.Strong.Query.SavedQueryService.getService(connection);
            // Single requires exactly one saved query of that name on the site.
            var query = queries.GetSavedQueries().Queries.Single(q => q.Name == "__T4Tia_ItemRevision").Query;
            // Always looks up revision A and takes the first uid, with at most one result
            // requested.
            var uid = queries.ExecuteSavedQueries(new[] { new QueryInput { Query = query, Entries = new[] { "Item ID", "Revision" }, Values = new[] { itemId, "A" }, MaxNumToReturn = 1 } }).ArrayOfResults[0].ObjectUIDS[0];
            // Loads the found uid as a model object.
            return Teamcenter.Services.Strong.Core.DataManagementService.getService(connection).LoadObjects(new[] { uid }).GetPlainObject(0);
        }
    }
}
