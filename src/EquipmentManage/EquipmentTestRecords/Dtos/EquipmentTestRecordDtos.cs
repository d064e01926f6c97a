/*
 * Test record DTOs: each record ties one equipment id to a test time and result text; update
 * reuses the create input, and the list request may narrow to one equipment.
 */
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Ics.EquipmentManagement.EquipmentManage.EquipmentTestRecords.Dtos;

public class EquipmentTestRecordDto : EntityDto<Guid>
{
    public Guid EquipmentInfoId { get; set; }
    public DateTime TestTime { get; set; }
    public string Result { get; set; }
}

public class CreateEquipmentTestRecordDto
{
    public Guid EquipmentInfoId { get; set; }
    public DateTime TestTime { get; set; }
    public string Result { get; set; }
}

public class UpdateEquipmentTestRecordDto : CreateEquipmentTestRecordDto
{
}

public class EquipmentTestRecordGetListInput : PagedAndSortedResultRequestDto
{
    public Guid? EquipmentInfoId { get; set; }
}
