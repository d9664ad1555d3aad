/*
 * Body for updating a vehicle, carrying both existing image URLs and new image bytes. ExternalId
 * is JsonIgnore'd, so it is held on the object for the caller but left out of the serialized body.
 */
using ZalleVia.Entities;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ZalleVia.Modules.Vehicles.Models
{
    public class VehicleUpdateDto
    {
        public bool IsActive { get; set; }
        public string PlateNumber { get; set; }
        public string OwnerExternalId { get; set; }
        public string ApartmentExternalId { get; set; }
        public int TypeId { get; set; }
        public int ModelYear { get; set; }
        public string BrandExternalId { get; set; }
        public string ModelExternalId { get; set; }
        public int FuelTypeId { get; set; }
        public List<ImageUrlItem> ImageUrls { get; set; }
        public List<ImageItem> ImageBytes { get; set; }
        public string Description { get; set; }
        [JsonIgnore]
        public string ExternalId { get; set; }

    }
}
