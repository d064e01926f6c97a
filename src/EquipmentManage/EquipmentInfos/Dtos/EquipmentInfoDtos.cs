/*
 * Equipment DTOs keyed by a code and referring by id to a name, source, use part and optionally a
 * staff member; the mobile DTO adds display names resolved for those ids, and the list request
 * filters by code.
 */
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Ics.EquipmentManagement.EquipmentManage.EquipmentInfos.Dtos;

public class EquipmentInfoDto : EntityDto<Guid>
{
    public string Code { get; set; }
    public Guid EquipmentNameId { get; set; }
    public Guid EquipmentSourceId { get; set; }
    public Guid EquipmentUsePartId { get; set; }
    /// <summary>
    /// Null when no staff member is assigned.
    /// </summary>
    public Guid? StaffId { get; set; }
}

public class CreateEquipmentInfoDto
{
    public string Code { get; set; }
    public Guid EquipmentNameId { get; set; }
    public Guid EquipmentSourceId { get; set; }
    public Guid EquipmentUsePartId { get; set; }
    public Guid? StaffId { get; set; }
}

public class UpdateEquipmentInfoDto : CreateEquipmentInfoDto
{
}

public class EquipmentInfoGetListInput : PagedAndSortedResultRequestDto
{
    public string Filter { get; set; }
}

public class MobileEquipmentInfoDto : EquipmentInfoDto
{
    /// <summary>
    /// Filled by the service from lookups; null when the referenced row is missing.
    /// </summary>
    public string EquipmentName { get; set; }
    public string EquipmentCategoryName { get; set; }
    public string EquipmentSourceName { get; set; }
    public string EquipmentUsePartName { get; set; }
    public string StaffName { get; set; }
}
