/*
 * An empty module whose only effect is loading the contracts module.
 */
using Volo.Abp.Modularity;

namespace Zalvotia.Ics.EquipmentManagement;

[DependsOn(typeof(EquipmentManagementApplicationContractsModule))]
public class EquipmentManagementApplicationModule : AbpModule
{
}
