/*
 * Runs the equipment management API in memory through WebApplicationFactory and drives it over
 * HTTP. xUnit builds a new class instance for each test, so each test gets a fresh host whose
 * database, blob folder and company-name setting point into its own temporary folder. The bearer
 * handler signs in the user named in the Authorization header. Small helpers wrap each call:
 * successful responses are asserted and parsed as JSON, and failures are checked for an exact
 * status. Uploads and Excel exports go through the file-manage endpoints, and later calls reuse
 * the fileToken those endpoints return.
 */
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using MiniExcelLibs;
using Xunit;
using Zalvotia.Ics.EquipmentManagement.EntityFrameworkCore;
using Zalvotia.Ics.StaffManagement.StaffManage;

namespace Zalvotia.Ics.EquipmentManagement.Tests;

public class EquipmentManagementTests : IDisposable
{
    /// <summary>
    /// Created per test instance, so every test has its own temp folder, database and blob store;
    /// Dispose shuts that host down.
    /// </summary>
    private readonly HostFactory _factory = new();
    private readonly HttpClient _client;

    public EquipmentManagementTests()
    {
        _client = _factory.CreateClient();
        // Bearer admin makes BearerUserNameAuthenticationHandler sign in a user named admin.
        // Clients made later with _factory.CreateClient carry no header and stay anonymous, which
        // the no-permission and 401 cases rely on.
        _client.DefaultRequestHeaders.Add("Authorization", "Bearer admin");
    }

    public void Dispose()
    {
        _factory.Dispose();
    }

    [Theory]
    [InlineData("equipment-categorys/equipment-category", "name")]
    [InlineData("equipment-categorys/equipment-use-part", "name")]
    [InlineData("equipment-categorys/equipment-source", "name")]
    [InlineData("equipment-manage/equipment-info", "code")]
    public async Task Crud_FiltersSortsAndPages(string url, string field)
    {
        // The filter below is expected to match the renamed first record and the second one but
        // not the third. Renaming the first one also proves the update reached the store.
        var first = await Post(url, new JsonObject { [field] = "甲1" });
        foreach (var value in new[] { "甲2", "乙" })
        {
            await Post(url, new JsonObject { [field] = value });
        }
        await Json(_client.PutAsJsonAsync($"{url}/{first["id"]}", new JsonObject { [field] = "甲3" }));
        Assert.Equal("甲3", (await Get($"{url}/{first["id"]}"))[field]!.ToString());

        // totalCount counts every match before paging (2), while maxResultCount=1 returns a single
        // item. The descending sort on the field puts the renamed value ahead of the other match.
        var page = await Get($"{url}?filter=%E7%94%B2&sorting={field}%20desc&maxResultCount=1");
        Assert.Equal(2, (int)page["totalCount"]!);
        Assert.Equal("甲3", page["items"]![0]![field]!.ToString());
        // The list endpoint is expected to return all three records, unpaged and unfiltered.
        Assert.Equal(3, (await Get(url + "/list"))["items"]!.AsArray().Count);

        await Json(_client.DeleteAsync($"{url}/{first["id"]}"));
        // After deletion the repository's GetAsync throws EntityNotFoundException, which
        // AbpExceptionFilter turns into 404.
        await Error(_client.GetAsync($"{url}/{first["id"]}"), 404);
    }

    [Theory]
    [InlineData("local", "download-local-file")]
    [InlineData("local", "download-local-file-no-permission")]
    [InlineData("temp", "download-temp-file")]
    public async Task UploadedFile_Downloads_TempFileOnlyOnce(string kind, string download)
    {
        // The kind picks upload-local-file or upload-temp-file, and the returned fileToken is what
        // the download endpoints find the file by.
        var file = await Upload(kind, "内容"u8.ToArray());
        var url = $"file-manage/{download}?fileToken={file["fileToken"]}&fileName=a.txt&fileType=text/plain";
        // The no-permission download is called without the bearer header, so it must serve
        // anonymous callers.
        var client = download.EndsWith("no-permission") ? _factory.CreateClient() : _client;
        Assert.Equal("内容", await client.GetStringAsync(url));
        if (kind == "temp")
        {
            // A temp file is gone after its first download, so a second request gives 404; local
            // files are not checked for this.
            await Error(client.GetAsync(url), 404);
        }
    }

    [Fact]
    public async Task FileManage_ServesTemplate_ErrorPaths()
    {
        var template = await _client.GetByteArrayAsync("file-manage/download-resource-file?fileName=设备来源导入模板.xlsx");
        // Query without a header row yields the first sheet row keyed by column letter, so its
        // values are the template's column titles.
        Assert.Equal(new object[] { "名称", "备注" }, ((IDictionary<string, object>)new MemoryStream(template).Query().First()).Values);
        // The form has a plain field but no file part, which the upload endpoint refuses with a
        // friendly error mapped to 403.
        var noFile = new MultipartFormDataContent { { new StringContent("x"), "note" } };
        Assert.Equal("上传文件为空！", await Error(_client.PostAsync("file-manage/upload-temp-file", noFile), 403));
        // The same protected local download without the bearer header gives 401.
        await Error(_factory.CreateClient().GetAsync("file-manage/download-local-file?fileToken=a"), 401);
        // A name that climbs out of the resource folder and a name that does not exist both give
        // 404.
        await Error(_client.GetAsync("file-manage/download-resource-file?fileName=../appsettings.json"), 404);
        await Error(_client.GetAsync("file-manage/download-resource-file?fileName=none.xlsx"), 404);
    }

    [Fact]
    public async Task SourcesToExcel_WritesFilteredSources()
    {
        await Post("equipment-categorys/equipment-source", new { name = "外购件", remark = "备注1" });
        await Post("equipment-categorys/equipment-source", new { name = "自制件" });
        // The filter is expected to match only the first source, so the export holds one row with
        // its name and remark as columns.
        var rows = await DownloadExcel("equipment-categorys/equipment-source/equipment-sources-to-excel?filter=%E5%A4%96");
        Assert.Equal(new object[] { "外购件", "备注1" }, Assert.Single(rows).Values);
    }

    [Fact]
    public async Task ImportSources_UpdatesOrCreatesByName_RefusesUnknownToken()
    {
        var url = "equipment-categorys/equipment-source/";
        await Post(url, new { name = "租赁", remark = "旧" });
        var excel = new MemoryStream();
        // MiniExcel writes the anonymous type's property names as the header row, so these names
        // must be the column titles the import reads.
        excel.SaveAs(new[] { new { 名称 = "租赁", 备注 = "新" }, new { 名称 = "捐赠", 备注 = "甲" } });
        var file = await Upload("temp", excel.ToArray());

        // The upload response is posted back unchanged. Its fileToken binds from the JSON body, as
        // AbpRemoteServiceConvention sets for complex POST parameters.
        var response = await _client.PostAsJsonAsync(url + "import-create-or-update-equipment-sources", file);
        // The existing name is updated and the new name is created, giving one of each.
        Assert.Equal("导入成功：新增1条，更新1条", await response.Content.ReadAsStringAsync());
        var sources = (await Get(url + "list"))["items"]!.AsArray().ToDictionary(x => x!["name"]!.ToString(), x => x!["remark"]!.ToString());
        Assert.Equal(("新", "甲"), (sources["租赁"], sources["捐赠"]));

        var unknown = _client.PostAsJsonAsync(url + "import-create-or-update-equipment-sources", new { fileToken = "unknown" });
        // A token with no uploaded file behind it is refused with a friendly error mapped to 403.
        Assert.Equal("未找到上传的文件！", await Error(unknown, 403));
    }

    [Fact]
    public async Task NameListStaffListMobileViewAndExcel_ResolveWhatIdsPointAt()
    {
        var staff = new StaffInfo { Name = "张三" };
        // The staff row is seeded straight through the DbContext in its own scope, which disposes
        // the context after saving; staff.Id is read afterwards for the equipment.
        using (var scope = _factory.Services.CreateScope())
        {
            var dbContext = scope.ServiceProvider.GetRequiredService<EquipmentManagementDbContext>();
            dbContext.Add(staff);
            await dbContext.SaveChangesAsync();
        }
        var staffList = await Get("equipment-manage/equipment-info/staff-list");
        Assert.Equal("张三", Assert.Single(staffList["items"]!.AsArray())!["name"]!.ToString());

        var categoryId = (await Post("equipment-categorys/equipment-category", new { name = "量具" }))["id"];
        // This name sits under a random category, so the list by categoryId below must leave it
        // out and return only the caliper's name.
        await Post("equipment-categorys/equipment-name", new { name = "电钻", equipmentCategoryId = Guid.NewGuid() });
        var equipment = await Post("equipment-manage/equipment-info", new
        {
            code = "E-1",
            equipmentNameId = (await Post("equipment-categorys/equipment-name", new { name = "卡尺", equipmentCategoryId = categoryId }))["id"],
            equipmentSourceId = (await Post("equipment-categorys/equipment-source", new { name = "采购" }))["id"],
            equipmentUsePartId = (await Post("equipment-categorys/equipment-use-part", new { name = "车间" }))["id"],
            staffId = staff.Id
        });
        var names = await Get($"equipment-categorys/equipment-name/list/{categoryId}");
        Assert.Equal(equipment["equipmentNameId"]!.ToString(), Assert.Single(names["items"]!.AsArray())!["id"]!.ToString());

        var expected = new[] { "卡尺", "量具", "采购", "车间", "张三" };
        // These are the property names the Excel export writes as columns; the JSON view uses the
        // same names with a lowercase first letter.
        var fields = new[] { "EquipmentName", "EquipmentCategoryName", "EquipmentSourceName", "EquipmentUsePartName", "StaffName" };

        // The no-permission view is read anonymously and resolves each id to its display name,
        // including the category reached through the equipment name.
        var mobile = await Json(_factory.CreateClient().GetAsync($"equipment-manage/equipment-info/{equipment["id"]}/no-permission"));
        Assert.Equal(expected, fields.Select(x => mobile[char.ToLower(x[0]) + x[1..]]!.ToString()));
        // The filter matches the prefix of code E-1, leaving one row whose columns are compared
        // with the same expected names.
        var row = Assert.Single(await DownloadExcel("equipment-manage/equipment-info/equipment-infos-to-excel?filter=E-"));
        Assert.Equal(expected, fields.Select(x => row[x]));
    }

    [Fact]
    public async Task SettingValue_ReadsSettingsSection_NoContentWhenUnset()
    {
        // The value comes from Settings:CompanyName, set in HostFactory.
        Assert.Equal("测试公司", await _client.GetStringAsync("equipment-manage/equipment-info/setting-value?settingName=CompanyName"));
        // A setting with no value gives 204 No Content; Error is used because it checks the exact
        // status.
        await Error(_client.GetAsync("equipment-manage/equipment-info/setting-value?settingName=Unset"), 204);
    }

    [Theory]
    [InlineData("equipment-in-out-record", "operationTime", "remark")]
    [InlineData("equipment-repair-record", "repairTime", "content")]
    [InlineData("equipment-test-record", "testTime", "result")]
    public async Task Records_CrudAndListFilteredByEquipment(string route, string timeField, string textField)
    {
        var url = "equipment-manage/" + route;
        // The two records get different random equipment ids, so filtering by this id must return
        // only the first record.
        var equipmentInfoId = Guid.NewGuid();
        var record = await Post(url, new JsonObject { ["equipmentInfoId"] = equipmentInfoId, [textField] = "一" });
        await Post(url, new JsonObject { ["equipmentInfoId"] = Guid.NewGuid(), [textField] = "二" });
        // The update also sets the time field, and the assertion expects the same string back with
        // no offset added.
        await Json(_client.PutAsJsonAsync($"{url}/{record["id"]}", new JsonObject { ["equipmentInfoId"] = equipmentInfoId, [timeField] = "2026-12-02T08:00:00", [textField] = "三" }));

        var item = Assert.Single((await Get($"{url}?equipmentInfoId={equipmentInfoId}"))["items"]!.AsArray())!;
        Assert.Equal(("2026-12-02T08:00:00", "三"), (item[timeField]!.ToString(), item[textField]!.ToString()));
        // The list endpoint returns both records whatever their equipment.
        Assert.Equal(2, (await Get(url + "/list"))["items"]!.AsArray().Count);
        await Json(_client.DeleteAsync($"{url}/{record["id"]}"));
        await Error(_client.GetAsync($"{url}/{record["id"]}"), 404);
    }

    [Fact]
    public async Task InOutRecords_OneRecordForEachEquipment()
    {
        var ids = new[] { Guid.NewGuid(), Guid.NewGuid() };
        var batch = new { equipmentInfoIds = ids, isOut = true, operationTime = "2026-12-03T09:00:00", remark = "领用" };
        // One POST carries several equipment ids and is expected to create one record per id. Each
        // record gets the shared direction, time and remark.
        await Post("equipment-manage/equipment-in-out-record/in-out-records", batch);
        foreach (var id in ids)
        {
            var record = Assert.Single((await Get($"equipment-manage/equipment-in-out-record?equipmentInfoId={id}"))["items"]!.AsArray())!;
            Assert.Equal((true, batch.operationTime, batch.remark), ((bool)record["isOut"]!, record["operationTime"]!.ToString(), record["remark"]!.ToString()));
        }
    }

    /// <summary>
    /// Awaits the request and fails with the body as the message on any non-success status. An
    /// empty body returns null, so calls without content pass through.
    /// </summary>
    private static async Task<JsonNode> Json(Task<HttpResponseMessage> request)
    {
        var response = await request;
        var content = await response.Content.ReadAsStringAsync();
        Assert.True(response.IsSuccessStatusCode, content);
        return content == "" ? null : JsonNode.Parse(content);
    }

    private Task<JsonNode> Post(string url, object body)
    {
        return Json(_client.PostAsJsonAsync(url, body));
    }

    private Task<JsonNode> Get(string url)
    {
        return Json(_client.GetAsync(url));
    }

    /// <summary>
    /// Checks the exact status. For 403 the body is AbpExceptionFilter's JSON, and its error
    /// message is returned; for other codes the raw body is returned.
    /// </summary>
    private static async Task<string> Error(Task<HttpResponseMessage> request, int statusCode)
    {
        var response = await request;
        Assert.Equal(statusCode, (int)response.StatusCode);
        var content = await response.Content.ReadAsStringAsync();
        return statusCode == 403 ? JsonNode.Parse(content)!["error"]!["message"]!.ToString() : content;
    }

    private Task<JsonNode> Upload(string kind, byte[] bytes)
    {
        // Sends a single part named file with a file name, unlike the note-only form in the error
        // test.
        var form = new MultipartFormDataContent { { new ByteArrayContent(bytes), "file", "a.txt" } };
        return Json(_client.PostAsync($"file-manage/upload-{kind}-file", form));
    }

    private async Task<List<IDictionary<string, object>>> DownloadExcel(string url)
    {
        var file = await Get(url);
        // The export answers with a temp-file token and type, not the sheet. The sheet is fetched
        // through download-temp-file and parsed with its header row as keys.
        var bytes = await _client.GetByteArrayAsync($"file-manage/download-temp-file?fileToken={file["fileToken"]}&fileName=a.xlsx&fileType={file["fileType"]}");
        return new MemoryStream(bytes).Query(useHeaderRow: true).Cast<IDictionary<string, object>>().ToList();
    }
}

public class HostFactory : WebApplicationFactory<Program>
{
    /// <summary>
    /// Each factory gets a new temp folder that holds both the database file and the blob
    /// containers.
    /// </summary>
    private readonly string _folder = Directory.CreateTempSubdirectory().FullName;

    public HostFactory()
    {
        // The trailing slash keeps the whole API prefix when tests pass relative URLs without a
        // leading slash; without it the last segment would be replaced.
        ClientOptions.BaseAddress = new Uri("http://localhost/api/ics/equipment-management/");
    }

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        // UseSetting overrides configuration, pointing the connection string, blob base path and a
        // setting the tests read at per-factory values.
        builder.UseSetting("ConnectionStrings:Default", "Data Source=" + Path.Combine(_folder, "test.db"));
        builder.UseSetting("BlobStoring:BasePath", _folder);
        builder.UseSetting("Settings:CompanyName", "测试公司");
    }
}
