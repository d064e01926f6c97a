/*
 * Registers the EF Core context on SQLite using the Default connection string and serves every
 * IRepository<,> through EfCoreRepository<,>.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Modularity;

namespace Zalvotia.Ics.EquipmentManagement.EntityFrameworkCore;

public class EquipmentManagementEntityFrameworkCoreModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddDbContext<EquipmentManagementDbContext>((serviceProvider, options) =>
            options.UseSqlite(serviceProvider.GetRequiredService<IConfiguration>().GetConnectionString("Default")));
        // Asking for the base DbContext type returns the same scoped EquipmentManagementDbContext
        // instance.
        context.Services.AddScoped<DbContext>(serviceProvider => serviceProvider.GetRequiredService<EquipmentManagementDbContext>());
        // A new repository is built for each resolution.
        context.Services.AddTransient(typeof(IRepository<,>), typeof(EfCoreRepository<,>));
    }
}
