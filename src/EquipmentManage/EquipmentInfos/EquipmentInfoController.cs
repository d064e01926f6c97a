/*
 * Exposes equipment information over HTTP by passing each action's arguments to the injected
 * IEquipmentInfoAppService and returning its task unchanged. Besides create, read, update, delete
 * and paged listing, it offers a staff list, an Excel export, a mobile view and a setting lookup.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Zalvotia.Ics.EquipmentManagement.EquipmentManage.EquipmentInfos.Dtos;
using Zalvotia.Ics.StaffManagement.FileManage;
using Zalvotia.Ics.StaffManagement.StaffManage.Dtos;

namespace Zalvotia.Ics.EquipmentManagement.EquipmentManage.EquipmentInfos
{
    [RemoteService(true, Name = "EquipmentManagementEquipmentInfo")]
    [Route("/api/ics/equipment-management/equipment-manage/equipment-info")]
    public class EquipmentInfoController : EquipmentManagementController, IEquipmentInfoAppService
    {
        /// <summary>
        /// This is the controller's only collaborator; it keeps no state of its own.
        /// </summary>
        private readonly IEquipmentInfoAppService _service;

        public EquipmentInfoController(IEquipmentInfoAppService service)
        {
            _service = service;
        }

        /// <summary>
        /// 获取用户列表
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("staff-list")]
        public virtual Task<ListResultDto<StaffInfoDto>> GetAllStaffListAsync()
        {
            return _service.GetAllStaffListAsync();
        }

        [HttpGet]
        [Route("")]
        public virtual Task<PagedResultDto<EquipmentInfoDto>> GetListAsync(EquipmentInfoGetListInput input)
        {
            return _service.GetListAsync(input);
        }

        [HttpPost]
        [Route("")]
        public virtual Task<EquipmentInfoDto> CreateAsync(CreateEquipmentInfoDto input)
        {
            return _service.CreateAsync(input);
        }

        [HttpPut]
        [Route("{id}")]
        public virtual Task<EquipmentInfoDto> UpdateAsync(Guid id, UpdateEquipmentInfoDto input)
        {
            return _service.UpdateAsync(id, input);
        }

        [HttpGet]
        [Route("{id}")]
        public virtual Task<EquipmentInfoDto> GetAsync(Guid id)
        {
            return _service.GetAsync(id);
        }

        /// <summary>
        /// Returns the MobileEquipmentInfoDto shape rather than EquipmentInfoDto, under its own
        /// route below the id, so it does not clash with GetAsync.
        /// </summary>
        [HttpGet]
        [Route("{id}/no-permission")]
        public virtual Task<MobileEquipmentInfoDto> GetNoPermissionAsync(Guid id)
        {
            return _service.GetNoPermissionAsync(id);
        }

        [HttpGet]
        [Route("list")]
        public virtual Task<ListResultDto<EquipmentInfoDto>> GetAllListAsync()
        {
            return _service.GetAllListAsync();
        }

        /// <summary>
        /// Takes the same filter input as GetListAsync but returns a FileInfoModel, the model type
        /// the file-manage download actions accept, instead of the rows themselves.
        /// </summary>
        [HttpGet]
        [Route("equipment-infos-to-excel")]
        public virtual Task<FileInfoModel> GetEquipmentInfosToExcel(EquipmentInfoGetListInput input)
        {
            return _service.GetEquipmentInfosToExcel(input);
        }

        [HttpDelete]
        [Route("{id}")]
        public virtual Task DeleteAsync(Guid id)
        {
            return _service.DeleteAsync(id);
        }

        /// <summary>
        /// The setting name comes from the request and is passed on as is. Unlike the other
        /// actions, this one is not virtual.
        /// </summary>
        [HttpGet]
        [Route("setting-value")]
        public Task<string> GetSettingValue(string settingName)
        {
            return _service.GetSettingValue(settingName);
        }
    }
}
