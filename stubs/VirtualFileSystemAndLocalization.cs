// Stand-in for the Volo.Abp.VirtualFileSystem, Volo.Abp.Localization and Volo.Abp.UI packages, which the
// registry does not serve: files come from the app's output folder; resources are only registered.
using System;
using System.Collections.Generic;
using Microsoft.Extensions.FileProviders;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.VirtualFileSystem
{
    public interface IVirtualFileProvider : IFileProvider
    {
    }

    public class VirtualFileProvider : PhysicalFileProvider, IVirtualFileProvider, ISingletonDependency
    {
        public VirtualFileProvider() : base(AppContext.BaseDirectory)
        {
        }
    }
}

namespace Volo.Abp.Localization
{
    public class AbpLocalizationOptions
    {
        public LocalizationResourceDictionary Resources { get; } = new();
    }

    public class LocalizationResourceDictionary : Dictionary<Type, LocalizationResource>
    {
        public LocalizationResource Add<TResource>()
        {
            return this[typeof(TResource)] = new LocalizationResource();
        }

        public LocalizationResource Get<TResource>()
        {
            return this[typeof(TResource)];
        }
    }

    public class LocalizationResource
    {
        public List<Type> BaseResourceTypes { get; } = new();

        public LocalizationResource AddBaseTypes(params Type[] types)
        {
            BaseResourceTypes.AddRange(types);
            return this;
        }
    }
}

namespace Localization.Resources.AbpUi
{
    public class AbpUiResource
    {
    }
}
