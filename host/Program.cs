using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Zalvotia.Ics.EquipmentManagement;
using Zalvotia.Ics.EquipmentManagement.Stubs;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddAuthentication(BearerUserNameAuthenticationHandler.SchemeName)
    .AddScheme<AuthenticationSchemeOptions, BearerUserNameAuthenticationHandler>(BearerUserNameAuthenticationHandler.SchemeName, null);
builder.Services.AddAuthorization();
var abpApplication = await builder.Services.AddApplicationAsync<EquipmentManagementHttpApiHostModule>();

var app = builder.Build();
await abpApplication.InitializeAsync(app.Services);
app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();
await app.RunAsync();
