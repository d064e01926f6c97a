/*
 * Repair record DTOs: each record ties one equipment id to a repair time and content text; update
 * reuses the create input, and the list request may narrow to one equipment.
 */
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Ics.EquipmentManagement.EquipmentManage.EquipmentRepairRecords.Dtos;

public class EquipmentRepairRecordDto : EntityDto<Guid>
{
    public Guid EquipmentInfoId { get; set; }
    public DateTime RepairTime { get; set; }
    public string Content { get; set; }
}

public class CreateEquipmentRepairRecordDto
{
    public Guid EquipmentInfoId { get; set; }
    public DateTime RepairTime { get; set; }
    public string Content { get; set; }
}

public class UpdateEquipmentRepairRecordDto : CreateEquipmentRepairRecordDto
{
}

public class EquipmentRepairRecordGetListInput : PagedAndSortedResultRequestDto
{
    public Guid? EquipmentInfoId { get; set; }
}
