/*
 * Pairs a list of services with a list of service categories in one object. Both are plain lists
 * that stay null until assigned.
 */
using BelroVio.Sdk.Models.Base;
using System.Collections.Generic;

namespace BelroVio.Sdk.Models.Modules.Services
{
    public class ServiceCategoriesWrapper : BaseWrapper
    {
        private List<Service> _services;
        public List<Service> Services { get => _services; set => SetProperty(ref _services, value); }

        private List<ServiceCategory> _categories;
        public List<ServiceCategory> Categories { get => _categories; set => SetProperty(ref _categories, value); }
    }
}
