
namespace ZalleVia.Modules.SpecialOffers.Models
{
    /// <summary>
    /// Values start at 1, so default(CampaignFormInputType) matches no member; the trailing
    /// comments give Turkish labels.
    /// </summary>
    public enum CampaignFormInputType
    {
        NameSurname = 1, // Ad Soyad
        SiteName = 2, //Site Adı
        ApartmentNo = 3, //Daire no
        Email = 4, //Email
        Phone = 5, //Telefon
        TcNo = 6, //Tc kimlik no
        City = 7, //Şehir
        District = 8, //İlçe
        Address = 9, //Adres
        VehiclePlate = 10, //Araç plakası
        VehicleBrand = 11, //Araç markası
        VehicleModel = 12, //Araç modeli
        VehicleYear = 13 //Araç model yılı
    }
}
