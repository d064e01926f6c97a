/*
 * Sets up the module's HTTP API layer. It loads after the contracts and ABP MVC modules and makes
 * MVC discover this assembly's controllers. It also adds the ABP UI localization texts as a base
 * for this module's localization resource.
 */
using Localization.Resources.AbpUi;
using Microsoft.Extensions.DependencyInjection;
using Zalvotia.Ics.EquipmentManagement.Localization;
using Volo.Abp.Localization;
using Volo.Abp.AspNetCore.Mvc;
using Volo.Abp.Modularity;

namespace Zalvotia.Ics.EquipmentManagement;

[DependsOn(
    typeof(EquipmentManagementApplicationContractsModule),
    typeof(AbpAspNetCoreMvcModule))]
public class EquipmentManagementHttpApiModule : AbpModule
{
    public override void PreConfigureServices(ServiceConfigurationContext context)
    {
        PreConfigure<IMvcBuilder>(mvcBuilder =>
        {
            // Registers this assembly as an MVC application part so its controllers are
            // discovered; the IfNotExists form avoids adding it twice.
            mvcBuilder.AddApplicationPartIfNotExists(typeof(EquipmentManagementHttpApiModule).Assembly);
        });
    }

    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<AbpLocalizationOptions>(options =>
        {
            // Adding AbpUiResource as a base type means keys missing from
            // EquipmentManagementResource are looked up in the ABP UI texts.
            options.Resources
                .Get<EquipmentManagementResource>()
                .AddBaseTypes(
                    typeof(AbpUiResource)
                );
        });
    }
}
