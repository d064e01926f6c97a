/*
 * Contracts module that registers the equipment management localization resource type with the ABP
 * localization options.
 */
using Volo.Abp.Localization;
using Volo.Abp.Modularity;
using Zalvotia.Ics.EquipmentManagement.Localization;

namespace Zalvotia.Ics.EquipmentManagement;

public class EquipmentManagementApplicationContractsModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<AbpLocalizationOptions>(options => options.Resources.Add<EquipmentManagementResource>());
    }
}
