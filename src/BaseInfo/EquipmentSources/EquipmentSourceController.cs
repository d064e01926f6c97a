/*
 * Serves equipment source data over HTTP: create, update, delete, single and paged queries, a full
 * list, and a spreadsheet import and export, each handed straight to the injected application
 * service. File contents travel both ways as FileInfoModel from the staff management file module:
 * the import takes one in and the export returns one. The controller adds no logic of its own and
 * implements the service interface, so each action matches a service method.
 */
using Volo.Abp.Application.Dtos;
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp.Application.Services;
using Zalvotia.Ics.EquipmentManagement.BaseInfo.EquipmentSources.Dtos;
using Volo.Abp;
using Zalvotia.Ics.StaffManagement.FileManage;

namespace Zalvotia.Ics.EquipmentManagement.BaseInfo.EquipmentSources
{
    [RemoteService(Name = "EquipmentManagementEquipmentSource")]  //接口中心name
    [Route("/api/ics/equipment-management/equipment-categorys/equipment-source")]
    public class EquipmentSourceController : EquipmentManagementController, IEquipmentSourceAppService
    {
        /// <summary>
        /// Assigned once by the constructor and never replaced.
        /// </summary>
        private readonly IEquipmentSourceAppService _service;
         

        public EquipmentSourceController(IEquipmentSourceAppService service)
        { 
            _service = service;
        }

        [HttpGet]
        [Route("list")]
        public virtual Task<ListResultDto<EquipmentSourceDto>> GetAllListAsync()
        {
            return  _service.GetAllListAsync();
        }

        [HttpPost]
        [Route("import-create-or-update-equipment-sources")]
        public virtual Task<string> ImportCreateOrUpdateEquipmentSources(FileInfoModel input)
        {
            return  _service.ImportCreateOrUpdateEquipmentSources(input);
        }

        [HttpGet]
        [Route("equipment-sources-to-excel")]
        public virtual Task<FileInfoModel> GetEquipmentSourcesToExcel(EquipmentSourceGetListInput input)
        {
            return  _service.GetEquipmentSourcesToExcel(input);
        }


        [HttpPost]
        [Route("")]
        public virtual Task<EquipmentSourceDto> CreateAsync(CreateEquipmentSourceDto input)
        {
            return _service.CreateAsync(input);
        }
        [HttpPut]
        [Route("{id}")]
        public virtual Task<EquipmentSourceDto> UpdateAsync(Guid id, UpdateEquipmentSourceDto input)
        {
            return _service.UpdateAsync(id,input);
        }
        [HttpDelete]
        [Route("{id}")]
        public virtual Task DeleteAsync(Guid id)
        {
            return _service.DeleteAsync(id);
        }
        [HttpGet]
        [Route("{id}")]
        public virtual Task<EquipmentSourceDto> GetAsync(Guid id)
        {
            return _service.GetAsync(id);
        }
        [HttpGet]
        [Route("")]
        public virtual Task<PagedResultDto<EquipmentSourceDto>> GetListAsync(EquipmentSourceGetListInput input)
        {
            return _service.GetListAsync(input);
        }
    }
}
