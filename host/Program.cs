/*
 * Boots the web host: bearer authentication through a custom handler, the ABP module tree, then
 * authentication, authorization and controller routing in that order.
 */
using Microsoft.AspNetCore.Authentication;
using Zalvotia.Ics.EquipmentManagement;
using Zalvotia.Ics.EquipmentManagement.Stubs;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddAuthentication("Bearer")
    .AddScheme<AuthenticationSchemeOptions, BearerUserNameAuthenticationHandler>("Bearer", null);
builder.Services.AddAuthorization();
var abpApplication = await builder.Services.AddApplicationAsync<EquipmentManagementHttpApiHostModule>();

var app = builder.Build();
// Runs module initialization, which creates the database, before any request is served.
await abpApplication.InitializeAsync(app.Services);
app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();
await app.RunAsync();
