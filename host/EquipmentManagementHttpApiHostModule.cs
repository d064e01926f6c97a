/*
 * Host module that pulls in the HTTP API, application and EF Core modules, binds blob containers
 * to the file system and makes sure the database exists at startup.
 */
using Volo.Abp;
using Volo.Abp.BlobStoring;
using Volo.Abp.Modularity;
using Zalvotia.Ics.EquipmentManagement.EntityFrameworkCore;

namespace Zalvotia.Ics.EquipmentManagement;

[DependsOn(
    typeof(EquipmentManagementHttpApiModule),
    typeof(EquipmentManagementApplicationModule),
    typeof(EquipmentManagementEntityFrameworkCoreModule))]
public class EquipmentManagementHttpApiHostModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        // Open generic binding: each request for IBlobContainer<T> yields a new
        // FileSystemBlobContainer<T>.
        context.Services.AddTransient(typeof(IBlobContainer<>), typeof(FileSystemBlobContainer<>));
    }

    public override void OnApplicationInitialization(ApplicationInitializationContext context)
    {
        using var scope = context.ServiceProvider.CreateScope();
        // EnsureCreated builds the schema from the model only when the database is absent and
        // applies no migrations.
        scope.ServiceProvider.GetRequiredService<EquipmentManagementDbContext>().Database.EnsureCreated();
    }
}
