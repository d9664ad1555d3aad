/*
 * Builds printer byte streams for two receipts: a debit document from DebitReceiptPrintDto and a
 * collection document from CollectionPrintDto. Each method turns DTO text into bytes with
 * PrintExtension.ToByte, mostly replacing null or empty fields with "-". It then joins them in
 * print order with ESCUtil.byteMerger, between raw command arrays and ESCUtil alignment and bold
 * calls. The debit document is merged in stages and adds category, VAT and compensation sections
 * only when the DTO calls for them. The collection document is merged once and takes its apartment
 * and category rows from the private helpers. Any exception is written to the console instead of
 * being thrown.
 */
namespace ZalleVia.Modules.CollectionEntry
{
    using ZalleVia.Globalization;
    using ZalleVia.Modules.Debit;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Implements the two receipt layouts over IPrintableDocument and keeps no fields, so each call
    /// builds its output from the DTO it is given alone.
    /// </summary>
    public class PrintableCollectionDocument : IPrintableDocument
    {
        /// <summary>
        /// Grows one byte array through several byteMerger calls, each passing the previous result
        /// as its first element, so sections appear in the order of the calls. If the first merge
        /// fails the method returns null; if a later merge fails it returns the sections merged up
        /// to that point.
        /// </summary>
        public override byte[] GenerateDebitDocument(DebitReceiptPrintDto dto)
        {
            // Stays null when an exception occurs before the first merge completes, and that null
            // is what the caller receives.
            byte[] byteResult = null;

            try
            {
                // The site name is converted to bytes here, while most other fields stay strings
                // until they are placed in the layout; an empty or null name prints as "-".
                var siteNameModel = string.IsNullOrEmpty(dto.SiteName) ? PrintExtension.ToByte("-") : PrintExtension.ToByte(dto.SiteName);

                var debitReceiptModel = PrintExtension.ToByte(AppResources.PrintManager_BorcEvraki);

                // Dates are printed exactly as the DTO supplies them, with no parsing or
                // reformatting; only an empty or null value is replaced by "-".
                var debitDateModel = string.IsNullOrEmpty(dto.Date) ? "-" : dto.Date;
                var debitLastDateModel = string.IsNullOrEmpty(dto.DueDate) ? "-" : dto.DueDate;

                var fiscalQuarterModel = string.IsNullOrEmpty(dto.FiscalQuarter) ? "-" : dto.FiscalQuarter;

                var debtorNameModel = string.IsNullOrEmpty(dto.ProfileName) ? "-" : dto.ProfileName;
                // Label and debtor name are joined before conversion, so an empty ProfileName
                // prints as the label followed by ": -" on one line.
                var debitReceiverTitleModel = PrintExtension.ToByte(AppResources.PrintManager_Borclu + ": " + debtorNameModel);

                var apartmentModel = string.IsNullOrEmpty(dto.ApartmentName) ? "-" : dto.ApartmentName;

                var description = string.IsNullOrEmpty(dto.Description) ? "-" : dto.Description;
                var descriptionModel = PrintExtension.ToByte(AppResources.PrintManager_Aciklama + ": " + description);

                var personnelModel = string.IsNullOrEmpty(dto.UpdateUser) ? "-" : dto.UpdateUser;

                // The expense list is passed on untouched; GetExpensesByte decides what a null or
                // empty list produces.
                var expensesModel = dto.ExpenseItem;

                string debitCategoryModel = string.IsNullOrEmpty(dto.CategoryName) ? "-" : dto.CategoryName;

                // Line-break bytes reused between blocks throughout the layout.
                var empty = PrintExtension.ToByte(Environment.NewLine);

                {
                    // First section: the raw command arrays, then the centred site name and bold
                    // title, then dates, dues period, debtor line and apartment, each block
                    // preceded by a left alignment.
                    byteResult = ESCUtil.byteMerger(new byte[][]
                    {
                        /* http://content.epson.de/fileadmin/content/files/RSD/DOCS/General/EPOS_CustomerName/ePOS_Command.pdf */
                        new byte[]{0x1C,0x26,0x1C,0x43,0xFF},//TR karakter seti aktif etmek için

                        new byte[]{0x1D,0x21,0x00,0x00}, //Boyutu ayarlar
                        new byte[]{0x1D,0x21,0x00,0x04}, //Boyutu ayarlar

                        ESCUtil.alignCenter(),
                        siteNameModel,
                        empty,

                        new byte[]{0x1D,0x21,0x01,0x00}, //Boyutu ayarlar
                        new byte[]{0x1D,0x21,0x10,0x04}, //Boyutu ayarlar
                        ESCUtil.alignCenter(),
                        ESCUtil.boldOn(),
                        debitReceiptModel,
                        ESCUtil.boldOff(),
                        new byte[]{0x1D,0x21,0x00,0x00}, //Boyutu ayarlar
                        new byte[]{0x1D,0x21,0x00,0x04}, //Boyutu ayarlar

                        empty,
                        ESCUtil.alignLeft(),
                        IPrintableDocument.OneLineByte(),
                        empty,
                    
                        ESCUtil.alignLeft(),
                        IPrintableDocument.GenerateColumnFromTwoStringBold(AppResources.PrintManager_BorcTar, AppResources.PrintManager_SonOdemeTar),
                        empty,

                        ESCUtil.alignLeft(),
                        IPrintableDocument.GenerateColumnFromTwoString(debitDateModel,debitLastDateModel),
                        empty,

                        ESCUtil.alignLeft(),
                        ESCUtil.boldOn(),
                        PrintExtension.ToByte(AppResources.PrintManager_AidatDonemi),
                        ESCUtil.boldOff(),
                        empty,

                        ESCUtil.alignLeft(),
                        PrintExtension.ToByte(fiscalQuarterModel),
                        empty,

                        ESCUtil.alignLeft(),
                        debitReceiverTitleModel,
                        empty,

                        ESCUtil.alignLeft(),
                        IPrintableDocument.OneLineByte(),
                        empty,
                    
                        ESCUtil.alignLeft(),
                        ESCUtil.boldOn(),
                        PrintExtension.ToByte(AppResources.PrintManager_Daire),
                        ESCUtil.boldOff(),
                        empty,

                        ESCUtil.alignLeft(),
                        PrintExtension.ToByte(apartmentModel),
                        empty,
                    });

                    // The category heading and value appear only when CategoryName has text. When
                    // it is empty, the whole block is left out rather than printed as "-".
                    if (!string.IsNullOrEmpty(dto.CategoryName))
                    {
                        byteResult = ESCUtil.byteMerger(new byte[][]
                        {
                            byteResult,
                            ESCUtil.alignLeft(),
                            ESCUtil.boldOn(),
                            PrintExtension.ToByte(AppResources.PrintManager_Kategori),
                            ESCUtil.boldOff(),
                            empty,

                            ESCUtil.alignLeft(),
                            PrintExtension.ToByte(debitCategoryModel),
                            empty,
                        });
                    }

                    // The expense header row, the expense rows and a closing separator are always
                    // added. With no expense items, GetExpensesByte returns null and that null is
                    // passed to the merger as one element.
                    byteResult = ESCUtil.byteMerger(new byte[][]
                    {
                        byteResult,
                        ESCUtil.alignLeft(),
                        ESCUtil.boldOn(),
                        IPrintableDocument.GenerateColumnFromTwoStringBold(AppResources.PrintManager_GiderKalemi, AppResources.PrintManager_Tutar),
                        ESCUtil.boldOff(),
                        empty,
                        GetExpensesByte(expensesModel),

                        ESCUtil.alignLeft(),
                        IPrintableDocument.OneLineByte(),
                        empty,
                    });

                    // Subtotal and VAT rows print only when UsingVat is set. The ?? fallback
                    // covers null only, so an empty SubTotal prints an empty column instead of
                    // "-".
                    if (dto.UsingVat)
                    {
                        byteResult = ESCUtil.byteMerger(new byte[][]
                        {
                            byteResult,
                            ESCUtil.alignLeft(),
                            IPrintableDocument.GenerateColumnFromTwoStringBold(AppResources.PrintManager_AraToplam, dto.SubTotal ?? "-"),
                            empty,

                            ESCUtil.alignLeft(),
                            IPrintableDocument.GenerateColumnFromTwoStringBold(AppResources.PrintManager_Kdv, dto.VatTotal ?? "-"),
                            empty,
                        });
                    }

                    // The late-compensation row follows the VAT rows, so with both flags set the
                    // order is subtotal, VAT, compensation, then total.
                    if (dto.HasCompensation)
                    {
                        byteResult = ESCUtil.byteMerger(new byte[][]
                        {
                            byteResult,
                            ESCUtil.alignLeft(),
                            IPrintableDocument.GenerateColumnFromTwoStringBold(AppResources.PrintManager_GecikmeTazminati, dto.CompensationTotal ?? "-"),
                            empty,
                        });
                    }

                    // The total row is always printed after any optional rows, with "-" when Total
                    // is null.
                    byteResult = ESCUtil.byteMerger(new byte[][]
                    {
                        byteResult,
                        ESCUtil.alignLeft(),
                        IPrintableDocument.GenerateColumnFromTwoStringBold(AppResources.PrintManager_ToplamTutar, dto.Total ?? "-"),
                    });

                    // The footer date comes from the device clock at print time, not from the DTO,
                    // formatted as two-digit day and month and four-digit year separated by dots.
                    var date = DateTime.Now.ToString("dd.MM.yyyy");

                    // Footer: description, separator, balance, print date, then the issuer label
                    // and name followed by six line breaks.
                    byteResult = ESCUtil.byteMerger(new byte[][]
                    {
                        byteResult,
                        empty,

                        ESCUtil.alignLeft(),
                        descriptionModel,
                        empty,

                        IPrintableDocument.OneLineByte(),
                        empty,

                        ESCUtil.alignLeft(),
                        IPrintableDocument.GenerateColumnFromTwoString(AppResources.PrintManager_Bakiye, dto.Balance ?? "-"),
                        empty,


                        ESCUtil.alignLeft(),
                        IPrintableDocument.GenerateColumnFromTwoString(date,AppResources.PrintManager_TarihindeCiktiAlinmistir),
                        empty,
                        empty,

                        ESCUtil.alignLeft(),
                        PrintExtension.ToByte(AppResources.PrintManager_Duzenleyen),
                        empty,

                        ESCUtil.alignLeft(),
                        PrintExtension.ToByte(personnelModel),
                        empty,
                        empty,
                        empty,
                        empty,
                        empty,
                        empty
                    });
                }
            }
            catch (Exception ex)
            {
                // The exception is only logged, so callers must handle a null or partly built
                // result instead of catching an error.
                Console.WriteLine(ex);
            }

            return byteResult;
        }

        /// <summary>
        /// Builds the collection receipt in a single merge, so any failure returns null and never a
        /// partial buffer. Unlike the debit layout, several strings carry their own trailing
        /// newline instead of a following empty element.
        /// </summary>
        public override byte[] GenerateDocument(CollectionPrintDto dto)
        {
            byte[] byteResult = null;

            try
            {
                // A newline is appended only when SiteName has text; the "-" fallback gets none.
                var siteNameModel = string.IsNullOrEmpty(dto.SiteName) ? PrintExtension.ToByte("-") : PrintExtension.ToByte(dto.SiteName + Environment.NewLine);

                // DocumentType supplies the bold title line, with "-" when it is missing.
                var collectionReceiptModel = string.IsNullOrEmpty(dto.DocumentType) ? PrintExtension.ToByte("-") : PrintExtension.ToByte(dto.DocumentType);

                var collectionDateModel = string.IsNullOrEmpty(dto.DocumentDate) ? "-" : dto.DocumentDate;
                // The footer print date is CreatedDate from the DTO, not the current clock used by
                // the debit document.
                var printDateModel = string.IsNullOrEmpty(dto.CreatedDate) ? "-" : dto.CreatedDate;

                var collectionNoModel = string.IsNullOrEmpty(dto.DocumentNumber) ? "-" : dto.DocumentNumber;

                var debtorNameModel = string.IsNullOrEmpty(dto.UserName) ? "-" : dto.UserName;
                // The newline is part of this string, which is why no empty element follows it in
                // the layout.
                var collectionReceiverTitleModel = PrintExtension.ToByte(AppResources.PrintManager_Borclu + ": " + debtorNameModel + Environment.NewLine);

                var empty = PrintExtension.ToByte(Environment.NewLine);

                var description = string.IsNullOrEmpty(dto.Description) ? "-" : dto.Description;
                var descriptionModel = PrintExtension.ToByte(AppResources.PrintManager_Aciklama + ": " + description + Environment.NewLine);

                var personnelModel = string.IsNullOrEmpty(dto.CreatedBy) ? "-" : dto.CreatedBy;

                {

                    // The raw command arrays are emitted unchanged at the start. The header pair
                    // "document date / document number" has a newline added to its second column.
                    // Apartment and category rows sit between the bold header row and the total.
                    byteResult = ESCUtil.byteMerger(new byte[][]
                    {
                        /* http://content.epson.de/fileadmin/content/files/RSD/DOCS/General/EPOS_CustomerName/ePOS_Command.pdf */
                        new byte[]{0x1C,0x26,0x1C,0x43,0xFF},//TR karakter seti aktif etmek için

                        new byte[]{0x1D,0x21,0x00,0x00}, //Boyutu ayarlar
                        new byte[]{0x1D,0x21,0x00,0x04}, //Boyutu ayarlar

                        ESCUtil.alignCenter(),
                        siteNameModel,

                        new byte[]{0x1D,0x21,0x01,0x00}, //Boyutu ayarlar
                        new byte[]{0x1D,0x21,0x10,0x04}, //Boyutu ayarlar
                        ESCUtil.alignCenter(),
                        ESCUtil.boldOn(),
                        collectionReceiptModel,
                        new byte[]{0x1D,0x21,0x00,0x00}, //Boyutu ayarlar
                        new byte[]{0x1D,0x21,0x00,0x04}, //Boyutu ayarlar
                        ESCUtil.boldOff(),
                        empty,
                        ESCUtil.alignLeft(),
                        IPrintableDocument.OneLineByte(),
                        ESCUtil.alignLeft(),
                        IPrintableDocument.GenerateColumnFromTwoString(AppResources.PrintManager_EvrakTarihi, AppResources.PrintManager_EvrakNo + Environment.NewLine),
                        ESCUtil.alignLeft(),
                        IPrintableDocument.GenerateColumnFromTwoString(collectionDateModel, collectionNoModel),
                        empty,
                        ESCUtil.alignLeft(),
                        collectionReceiverTitleModel,
                        ESCUtil.alignLeft(),
                        IPrintableDocument.OneLineByte(),
                        ESCUtil.alignLeft(),
                        IPrintableDocument.GenerateColumnFromTwoStringBold(AppResources.PrintManager_Daire, AppResources.PrintManager_Tutar),
                        empty,
                        GetApartmentsByte(dto.Apartments),
                        ESCUtil.alignLeft(),
                        IPrintableDocument.OneLineByte(),
                        empty,
                        ESCUtil.alignLeft(),
                        IPrintableDocument.GenerateColumnFromTwoStringBold(AppResources.PrintManager_ToplamTutar, dto.Total ?? "-"),
                        empty,
                        ESCUtil.alignLeft(),
                        descriptionModel,
                        IPrintableDocument.OneLineByte(),
                        ESCUtil.alignLeft(),
                        IPrintableDocument.GenerateColumnFromTwoString(AppResources.PrintManager_Bakiye + " ", dto.Balance ?? "-"),
                        empty,

                        ESCUtil.alignLeft(),
                        IPrintableDocument.GenerateColumnFromTwoString(printDateModel,AppResources.PrintManager_TarihindeCiktiAlinmistir1),
                        empty,
                        empty,

                        ESCUtil.alignLeft(),
                        PrintExtension.ToByte(AppResources.PrintManager_Duzenleyen),
                        empty,

                        ESCUtil.alignLeft(),
                        PrintExtension.ToByte(personnelModel),
                        empty,
                        empty,
                        empty,
                        empty,
                        empty,
                        empty
                    });
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed; byteResult is still null here because its only assignment
                // is the single merge.
                Console.WriteLine(ex);
            }

            return byteResult;
        }

        /// <summary>
        /// For each apartment, writes its name line and then its category rows. An empty list skips
        /// the loop and returns null. An apartment with no name adds an empty string, so its rows
        /// follow with no heading line.
        /// </summary>
        private byte[] GetApartmentsByte(List<ApartmentPrintDto> apartments)
        {
            byte[] byteResult = null;
            // The list itself is not checked for null; a null list throws here, and the caller's
            // catch turns that into a null document.
            foreach (var entry in apartments)
            {
                var name = string.IsNullOrEmpty(entry.Name)
                   ? ""
                   : entry.Name + Environment.NewLine;

                // On the first pass byteResult is null, so bytes of an empty string seed the merge
                // and the first element is never null.
                byteResult = ESCUtil.byteMerger(new byte[][]
                {
                    byteResult ?? PrintExtension.ToByte(""),
                    ESCUtil.alignLeft(),
                    PrintExtension.ToByte(name),
                    GetCategoriesByte(entry.Categories)
                });
            }

            return byteResult;
        }

        /// <summary>
        /// Builds one two-column row per category and returns null for a null or empty list, so an
        /// apartment without categories contributes only its name.
        /// </summary>
        private byte[] GetCategoriesByte(List<ApartmentCategoryPrintDto> dto)
        {
            byte[] byteResult = null;

            if (dto == null || !dto.Any())
            {
                return null;
            }

            foreach (var entry in dto)
            {
                // Names are indented by two spaces under their apartment. For example, a missing
                // name becomes "  -" and "Water" becomes "  Water".
                var name = string.IsNullOrEmpty(entry.Name)
                    ? "  -"
                    : "  " + entry.Name;

                // entry.Value goes into the second column as given, and each row ends with its own
                // newline.
                byteResult = ESCUtil.byteMerger(new byte[][]
                {
                    byteResult ?? PrintExtension.ToByte(""),
                    ESCUtil.alignLeft(),
                    IPrintableDocument.GenerateColumnFromTwoString(name, entry.Value),
                    PrintExtension.ToByte(Environment.NewLine)
                });
            }

            return byteResult;
        }

        /// <summary>
        /// Same row layout as GetCategoriesByte, applied to expense items. It returns null for a
        /// null or empty list, and the debit document passes that result straight into its merge.
        /// </summary>
        private byte[] GetExpensesByte(List<ExpenseItemPrintDto> dto)
        {
            byte[] byteResult = null;

            if (dto == null || !dto.Any())
            {
                return null;
            }

            foreach (var entry in dto)
            {
                // Missing names print as an indented "-", matching the category rows.
                var name = string.IsNullOrEmpty(entry.Name)
                    ? "  -"
                    : "  " + entry.Name;

                // Rows build up in list order, and the first pass is seeded with the bytes of an
                // empty string.
                byteResult = ESCUtil.byteMerger(new byte[][]
                {
                    byteResult ?? PrintExtension.ToByte(""),
                    ESCUtil.alignLeft(),
                    IPrintableDocument.GenerateColumnFromTwoString(name, entry.Value),
                    PrintExtension.ToByte(Environment.NewLine)
                });
            }

            return byteResult;
        }
    }
}
