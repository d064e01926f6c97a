/*
 * Serves as the base for this module's controllers, so that L[...] in them resolves text from
 * EquipmentManagementResource.
 */
using Zalvotia.Ics.EquipmentManagement.Localization;
using Volo.Abp.AspNetCore.Mvc;

namespace Zalvotia.Ics.EquipmentManagement;

public abstract class EquipmentManagementController : AbpController
{
    protected EquipmentManagementController()
    {
        LocalizationResource = typeof(EquipmentManagementResource);
    }
}
