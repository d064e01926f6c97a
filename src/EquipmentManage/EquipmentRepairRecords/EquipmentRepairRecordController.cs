/*
 * Serves equipment repair records over HTTP by forwarding every call to the injected
 * IEquipmentRepairRecordAppService. Each action returns the service's task unchanged, so results
 * and exceptions reach the caller exactly as the service produces them. Because the controller
 * also implements the service interface, its actions must match the service's signatures.
 */
using Microsoft.AspNetCore.Mvc;
using Zalvotia.Ics.EquipmentManagement.EquipmentManage.EquipmentRepairRecords.Dtos;
using System;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace Zalvotia.Ics.EquipmentManagement.EquipmentManage.EquipmentRepairRecords
{
    /// <summary>
    /// Create, list and paged GET share this bare path; the update, delete and single GET actions
    /// add an {id} segment.
    /// </summary>
    [Route("/api/ics/equipment-management/equipment-manage/equipment-repair-record")]
    [RemoteService(true, Name = "EquipmentManagementEquipmentRepairRecord")]
    public class EquipmentRepairRecordController : EquipmentManagementController, IEquipmentRepairRecordAppService
    {
        private readonly IEquipmentRepairRecordAppService _service;

        public EquipmentRepairRecordController(IEquipmentRepairRecordAppService service)
        {
            _service = service;
        }

        /// <summary>
        /// The literal "list" segment takes priority over the {id} template, so this request is not
        /// read as a GetAsync call with id "list".
        /// </summary>
        [HttpGet]
        [Route("list")]
        public virtual Task<ListResultDto<EquipmentRepairRecordDto>> GetAllListAsync()
        {
            return _service.GetAllListAsync();
        }

        [HttpPost]
        [Route("")]
        public virtual Task<EquipmentRepairRecordDto> CreateAsync(CreateEquipmentRepairRecordDto input)
        {
            return _service.CreateAsync(input);
        }

        [HttpPut]
        [Route("{id}")]
        public virtual Task<EquipmentRepairRecordDto> UpdateAsync(Guid id, UpdateEquipmentRepairRecordDto input)
        {
            return _service.UpdateAsync(id, input);
        }

        [HttpDelete]
        [Route("{id}")]
        public virtual Task DeleteAsync(Guid id)
        {
            return _service.DeleteAsync(id);
        }

        [HttpGet]
        [Route("{id}")]
        public virtual Task<EquipmentRepairRecordDto> GetAsync(Guid id)
        {
            return _service.GetAsync(id);
        }

        [HttpGet]
        [Route("")]
        public virtual Task<PagedResultDto<EquipmentRepairRecordDto>> GetListAsync(EquipmentRepairRecordGetListInput input)
        {
            return _service.GetListAsync(input);
        }
    }
}
