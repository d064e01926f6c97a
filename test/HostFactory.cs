using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace Zalvotia.Ics.EquipmentManagement.Tests;

// Starts the real host on a temporary database file and blob folder.
public class HostFactory : WebApplicationFactory<Program>
{
    public const string Api = "/api/ics/equipment-management/";
    private readonly string _folder = Directory.CreateTempSubdirectory().FullName;

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        builder.UseSetting("ConnectionStrings:Default", "Data Source=" + Path.Combine(_folder, "test.db"));
        builder.UseSetting("BlobStoring:BasePath", _folder);
        builder.UseSetting("Settings:CompanyName", "测试公司");
    }

    public HttpClient SignedInClient()
    {
        var client = CreateClient();
        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", "admin");
        return client;
    }

    public static async Task<JsonNode> Json(Task<HttpResponseMessage> request)
    {
        var response = await request;
        Assert.True(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
        return JsonNode.Parse(await response.Content.ReadAsStringAsync());
    }
}
