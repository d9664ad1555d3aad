/*
 * Holds a tour route as read from the detail endpoint and drives its edit form. The name and
 * interval are copied into string-valued validatable fields, and the rules for those fields are
 * added in the constructor. After editing, the values are copied back. FillInternalValues must run
 * before the form shows the values. FillPostValues parses the interval text, so it must come after
 * that text has been checked. ToPut and ToPost then turn the route and its control points into the
 * update or create payload.
 */
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Globalization;
using ZalleVia.Modules.ControlList.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalleVia.Modules.TourRoutes.Models
{
	public class TourRouteDetailDto
	{
		public string ExternalId { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public int Interval { get; set; }
		public List<ControlPointDto> ControlPoints { get; set; }
		public bool IsForceCamera { get; set; }


        #region display props

        [JsonIgnore]
        public int ControlPointsCount => this.ControlPoints?.Count ?? 0;
        
        [JsonIgnore]
        public bool HasDescription => !String.IsNullOrWhiteSpace(this.Description);

        [JsonIgnore]
		public ValidatableProperty<string> InternalName { get; set; }

        [JsonIgnore]
        public ValidatableProperty<string> InternalInterval { get; set; }

        #endregion

        public TourRouteDetailDto()
        {
			InternalName = new ValidatableProperty<string>();
			InternalInterval = new ValidatableProperty<string>();
			AddValidations();
        }

        private void AddValidations()
        {
            // The rules apply only to the Internal copies, never to Name and Interval directly.
            InternalName.Validations.Add(new IsNotNullOrEmptyRule<string>() { ValidationMessage = AppResources.TourRouteDetailDto_TurAdiGirmelisiniz });
            InternalInterval.Validations.Add(new IsNotNullOrEmptyRule<string>() { ValidationMessage = AppResources.TourRouteDetailDto_PlanlananTurSuresiGirmelisiniz });
            InternalInterval.Validations.Add(new IntValidationRule<string>(){ValidationMessage = AppResources.TourRouteDetailDto_DakikaCinsindenBirDeger });

        }

        /// <summary>
        /// Interval 15 becomes the text "15" for editing.
        /// </summary>
        public void FillInternalValues()
        {
			InternalName.Value = this.Name;
			InternalInterval.Value = this.Interval.ToString();
        }

        public void FillPostValues()
        {
			this.Name = InternalName.Value;
			// Convert.ToInt32 throws FormatException for text such as "abc" and returns 0 for
			// null, so a non-numeric interval has to be rejected before this call.
			this.Interval = Convert.ToInt32(InternalInterval.Value);
        }

        /// <summary>
        /// ControlPoints is enumerated without a null check, so a null list throws here. Each
        /// control list is reduced to its external id, and its Title is sent as Name.
        /// </summary>
        public TourRoutePutDto ToPut()
        {
            return new TourRoutePutDto()
            {
                ExternalId = this.ExternalId,
                Name = this.Name,
                Description = this.Description,
                Interval = this.Interval,
                IsForceCamera = this.IsForceCamera,
                ControlPoints = this.ControlPoints.Select(x => new ControlPointPutDto()
                {
                    ExternalId = x.ExternalId,
                    Name = x.Name,
                    ControlList = x.ControlList == null ? null : new ControlList.Models.ControlListUpdateDto() { ExternalId = x.ControlList?.ExternalId, Name = x.ControlList?.Title }
                }).ToList(),
            };
        }

        /// <summary>
        /// Builds the create payload, which has no route ExternalId. As with ToPut, a null
        /// ControlPoints list throws.
        /// </summary>
        public TourRoutePostDto ToPost()
        {
            return new TourRoutePostDto()
            {
                Name = this.Name,
                Description = this.Description,
                Interval = this.Interval,
                IsForceCamera = this.IsForceCamera,
                ControlPoints = this.ControlPoints.Select(x => new ControlPointPostDto()
                {
                    ExternalId = x.ExternalId,
                    Name = x.Name,
                    ControlListExternalId = x.ControlList?.ExternalId == "1" ? null : x.ControlList?.ExternalId
                }).ToList(),
            };
        }
    }
}
