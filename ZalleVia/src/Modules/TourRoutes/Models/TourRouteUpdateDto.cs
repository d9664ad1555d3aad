/*
 * Repeats the edit-form logic of TourRouteDetailDto. Name and interval are copied into
 * string-valued validatable fields with the same rules and messages, and they are copied back
 * before sending. The order is the same: FillInternalValues before editing, and FillPostValues
 * only once the interval text is numeric. This type has no conversion methods, and its
 * ControlPoints list holds whole TourRoutePutDto items rather than control points.
 */
using System;
using System.Collections.Generic;
using ZalleVia.Core.Service;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Globalization;
using Newtonsoft.Json;

namespace ZalleVia.Modules.TourRoutes.Models
{
    public class TourRouteUpdateDto
    {
        /// <summary>
        /// The id is read from and written to JSON under the name "Guid".
        /// </summary>
        [JsonProperty("Guid")]
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int Interval { get; set; }
        /// <summary>
        /// ControlPointsCount counts these route payloads, and it is zero when the list is null.
        /// </summary>
        public List<TourRoutePutDto> ControlPoints { get; set; }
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

        public TourRouteUpdateDto()
        {
            InternalName = new ValidatableProperty<string>();
            InternalInterval = new ValidatableProperty<string>();
            AddValidations();
        }

        private void AddValidations()
        {
            InternalName.Validations.Add(new IsNotNullOrEmptyRule<string>() { ValidationMessage = AppResources.TourRouteDetailDto_TurAdiGirmelisiniz });
            InternalInterval.Validations.Add(new IsNotNullOrEmptyRule<string>() { ValidationMessage = AppResources.TourRouteDetailDto_PlanlananTurSuresiGirmelisiniz });
            InternalInterval.Validations.Add(new IntValidationRule<string>() { ValidationMessage = AppResources.TourRouteDetailDto_DakikaCinsindenBirDeger });

        }

        public void FillInternalValues()
        {
            InternalName.Value = this.Name;
            InternalInterval.Value = this.Interval.ToString();
        }

        public void FillPostValues()
        {
            this.Name = InternalName.Value;
            // Non-numeric text throws here, and null becomes 0.
            this.Interval = Convert.ToInt32(InternalInterval.Value);
        }
    }
}
