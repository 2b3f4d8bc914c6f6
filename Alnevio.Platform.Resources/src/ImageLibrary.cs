/*
 * Builds a catalog of icon images at fixed pixel sizes from the embedded resources, plus a helper
 * that fits any image into a square canvas. Every public image field is filled once by a static
 * initializer that passes a resource image, a target size and the shared interpolation mode to
 * ImageResize. ImageResize either returns a newly drawn Bitmap or hands back the source instance
 * unchanged. ResizeAndFormatToSquare is separate from the catalog: it scales an image to fit
 * inside a square without distortion, centers it, and leaves the uncovered bands transparent. Both
 * methods absorb drawing errors and still return an image, so most failures produce a fallback
 * picture rather than an exception. The size and interpolation fields must stay declared above the
 * image fields, because static initializers run in textual order.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Alnevio.Platform.Resources
{
    using Alnevio.Platform.Resources.Properties;

    /// <summary>
    /// Used only through static members. With no static constructor, every field initializer below
    /// runs no later than the first access to a static field, so the whole icon set is resized in
    /// one pass at that moment.
    /// </summary>
    public class ImageLibrary
    {
        /// <summary>
        /// Returns either a new Bitmap of exactly width by height with the whole source stretched
        /// across it, or the very instance that was passed in. Aspect ratio is not kept: a 64x32
        /// source asked for 16x16 is drawn squashed into a 16x16 square. When a new Bitmap comes
        /// back the caller owns it; when the source comes back, nothing was copied.
        /// </summary>
        public static Image ImageResize(Image originalImage, int width, int height, InterpolationMode interpolationMode)
        {
            // Starts as the source, so any path that skips drawing, or throws before the new
            // bitmap is assigned, returns the original.
            Image newImage = originalImage;
            // The try also wraps the lock, so a failure to take the lock is absorbed like any
            // drawing error.
            try
            {
                // Locking on the image serializes this method's use of one Image object across
                // threads, since a GDI+ image must not be used from two threads at once; it only
                // excludes other code that locks the same object. A null source makes the lock
                // statement throw, the catch absorbs it, and null is returned.
                lock (originalImage)
                {
                    // Resizing happens only when both dimensions differ from the requested ones.
                    // 64x64 asked for 16x16 is redrawn, while 16x16 asked for 16x16 returns the
                    // same instance. 16x20 asked for 16x16 is also returned as it is, because its
                    // width already matches.
                    if (originalImage.Width != width && originalImage.Height != height)
                    {
                        // Bitmap(int, int) creates a 32-bit ARGB image that starts fully
                        // transparent. A zero or negative size throws here before the assignment
                        // completes, so the catch leaves newImage pointing at the original and the
                        // source is returned.
                        newImage = new Bitmap(width, height);
                        if (originalImage != null)
                        {
                            // The Graphics object draws straight into newImage. The quality
                            // settings below must be set before DrawImage to take effect on this
                            // draw.
                            Graphics g = Graphics.FromImage(newImage);
                            g.SmoothingMode = SmoothingMode.HighQuality;
                            // The caller chooses the filter. Every catalog field passes the shared
                            // imageInterpolationMode, which is bicubic.
                            g.InterpolationMode = interpolationMode;
                            // HighQuality pixel offset samples at pixel centers, so the scaled
                            // edges line up with the bitmap's border instead of shifting by half a
                            // pixel.
                            g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                            // Passing a destination width and height scales the entire source into
                            // the rectangle from (0,0) to (width,height), ignoring the source's
                            // aspect ratio.
                            g.DrawImage(originalImage, 0, 0, width, height);
                        }
                    }
                }
            }
            catch
            {
                //do nothing
            }
            // If an exception occurs after the new bitmap is assigned, the empty or partly drawn
            // new bitmap is returned, not the source.
            return newImage;
        }

        /// <summary>
        /// Fits sourceImage inside a widthHeight square without distortion. The longer side fills
        /// the square, the shorter side is scaled by the same factor and centered, and the bars on
        /// the other axis stay transparent. Unlike ImageResize, it always returns a newly created
        /// bitmap and never the source.
        /// </summary>
        public static Image ResizeAndFormatToSquare(int widthHeight, Image sourceImage)
        {
            // Created outside the try, so a zero or negative widthHeight throws ArgumentException
            // to the caller instead of being absorbed. Every later failure returns this bitmap,
            // either blank or partly drawn.
            Bitmap squareBitmap = new Bitmap(widthHeight, widthHeight);

            try
            {
                // The float casts keep the fraction: 300x200 gives 1.5, where integer division
                // would give 1 and draw the image as a square. A null source throws here, and the
                // blank square is returned.
                float imageAspectRatio = ((float)sourceImage.Width / (float)sourceImage.Height);

                // These defaults cover the whole square, which is also the result for a square
                // source. A ratio of exactly 1 falls into the else branch, where squareX = (w -
                // w*1)/2 = 0 and squareWidth = w.
                int squareX = 0;
                int squareY = 0;
                int squareWidth = widthHeight;
                int squareHeight = widthHeight;

                // Wider than tall: the image uses the full width, with a reduced height centered
                // vertically. For 200x100 into 64, the ratio is 2, so squareHeight = 32 and
                // squareY = (64 - 32) / 2 = 16, giving the box (0,16,64,32).
                if (imageAspectRatio > 1)
                {
                    // The offset and the height are truncated separately, so the bars can differ
                    // by a pixel. For 300x200 into 64, 64/1.5 = 42.67, so squareY = (int)10.67 =
                    // 10 and squareHeight = 42, leaving 10 rows above and 12 below.
                    squareY = (int)((widthHeight - (widthHeight / imageAspectRatio)) / 2);
                    squareHeight = (int)(widthHeight / imageAspectRatio);
                }
                else
                {
                    // Taller than wide, or square: the image uses the full height, with a reduced
                    // width centered horizontally. For 100x200 into 64, the ratio is 0.5, so
                    // squareWidth = 32 and squareX = (64 - 32) / 2 = 16, giving the box
                    // (16,0,32,64).
                    squareX = (int)((widthHeight - (widthHeight * imageAspectRatio)) / 2);
                    squareWidth = (int)(widthHeight * imageAspectRatio);
                }

                // Destination rectangle in the square's pixel space. The whole source is mapped
                // into it, and pixels outside it keep the bitmap's initial transparent value.
                Rectangle squareBox = new Rectangle(squareX, squareY, squareWidth, squareHeight);
                // The using block disposes the Graphics before the bitmap is returned, which
                // releases the drawing context while the bitmap itself stays valid.
                using (Graphics g = Graphics.FromImage(squareBitmap))
                {
                    // SourceCopy writes source pixels, alpha included, over whatever is underneath
                    // instead of blending with it. On a canvas that starts empty, this only skips
                    // the blend work.
                    g.CompositingMode = CompositingMode.SourceCopy;
                    g.CompositingQuality = CompositingQuality.HighQuality;
                    // The filter is fixed to bicubic here rather than passed in as it is in
                    // ImageResize, so every square result uses the same interpolation.
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.SmoothingMode = SmoothingMode.HighQuality;
                    g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    // ImageAttributes carries the wrap mode for this single draw and is disposed
                    // right after it.
                    using (ImageAttributes imgAttribute = new ImageAttributes())
                    {
                        // TileFlipXY makes the filter sample mirrored copies of the source beyond
                        // its border. Bicubic sampling near the edges then reads real image colors
                        // rather than empty pixels, which avoids faint dark or transparent fringes
                        // around the drawn box.
                        imgAttribute.SetWrapMode(WrapMode.TileFlipXY);
                        // The source rectangle is the full image in pixels. This overload
                        // stretches that rectangle into squareBox, whose proportions were computed
                        // above to match the source.
                        g.DrawImage(sourceImage, squareBox, 0, 0, sourceImage.Width, sourceImage.Height, GraphicsUnit.Pixel, imgAttribute);
                    }
                }
            }
            catch
            {
                //perform no operation
            }

            // Always a new bitmap of widthHeight by widthHeight; the caller owns it and is
            // responsible for disposing it.
            return squareBitmap;
        }

        // icon sizes for product table icons
        private static int smallIcon = 16;
        /// <summary>
        /// Read only by supplierPartNumberSelect24.
        /// </summary>
        private static int mediumIcon = 24;
        /// <summary>
        /// These size fields must stay above the image fields. Static initializers run top to
        /// bottom, and a field read before its own initializer has run still holds 0. ImageResize
        /// would then attempt new Bitmap(0, 0), catch the failure, and hand back the unresized
        /// source.
        /// </summary>
        private static int largeIcon = 32;

        /// <summary>
        /// Shared filter passed by every catalog field. It is declared before them for the same
        /// ordering reason, or the enum's default value would be passed instead.
        /// </summary>
        private static InterpolationMode imageInterpolationMode = InterpolationMode.HighQualityBicubic;

        #region Images

        /// <summary>
        /// Each field is computed once during type initialization and then shared, so every reader
        /// gets the same Image instance. Disposing it, drawing onto it or reassigning the field
        /// changes it for all users. The resource getter runs before ImageResize is entered, so an
        /// exception from the getter is not caught there and surfaces as a type initialization
        /// failure. A null resource yields a null field.
        /// </summary>
        public static Image applicationSettings16 = ImageResize(Resources.Application_Settings, smallIcon, smallIcon, imageInterpolationMode);
        public static Image applicationSettings24 = ImageResize(Resources.Application_Settings, largeIcon, largeIcon, imageInterpolationMode);
        public static Image addBlue16 = ImageResize(Resources.Add_Blue, smallIcon, smallIcon, imageInterpolationMode);
        public static Image addOrange16 = ImageResize(Resources.Add_Orange, smallIcon, smallIcon, imageInterpolationMode);
        public static Image addPink16 = ImageResize(Resources.Add_Pink, smallIcon, smallIcon, imageInterpolationMode);
        public static Image addRemoveComponents24 = ImageResize(Resources.Add_Remove_Components, largeIcon, largeIcon, imageInterpolationMode);
        public static Image alternatives16 = ImageResize(Resources.Arrow_Divide, smallIcon, smallIcon, imageInterpolationMode);
        public static Image alternatives24 = ImageResize(Resources.Arrow_Divide, largeIcon, largeIcon, imageInterpolationMode);
        public static Image altiumComponent16 = ImageResize(Resources.Altium_Component, smallIcon, smallIcon, imageInterpolationMode);
        public static Image altiumComponent24 = ImageResize(Resources.Altium_Component, largeIcon, largeIcon, imageInterpolationMode);
        public static Image altiumPrivateComponent16 = ImageResize(Resources.Altium_Private_Component, smallIcon, smallIcon, imageInterpolationMode);
        public static Image altiumPrivateComponent24 = ImageResize(Resources.Altium_Private_Component, largeIcon, largeIcon, imageInterpolationMode);
        public static Image altiumFootprint16 = ImageResize(Resources.Altium_Footprint, smallIcon, smallIcon, imageInterpolationMode);
        public static Image altiumFootprint24 = ImageResize(Resources.Altium_Footprint, largeIcon, largeIcon, imageInterpolationMode);
        public static Image altiumSymbol16 = ImageResize(Resources.Altium_Symbol, smallIcon, smallIcon, imageInterpolationMode);
        public static Image altiumSymbol24 = ImageResize(Resources.Altium_Symbol, largeIcon, largeIcon, imageInterpolationMode);
        public static Image altiumDesignerPlace16 = ImageResize(Resources.Altium_Designer_Place, smallIcon, smallIcon, imageInterpolationMode);
        public static Image altiumDesignerPlace24 = ImageResize(Resources.Altium_Designer_Place, largeIcon, largeIcon, imageInterpolationMode);
        public static Image arrowJoin16 = ImageResize(Resources.Arrow_Join, smallIcon, smallIcon, imageInterpolationMode);
        public static Image arrowJoin24 = ImageResize(Resources.Arrow_Join, largeIcon, largeIcon, imageInterpolationMode);
        public static Image attributesDisplay16 = ImageResize(Resources.Attributes_Display, smallIcon, smallIcon, imageInterpolationMode);
        public static Image baseComponent16 = ImageResize(Resources.Base_Component, smallIcon, smallIcon, imageInterpolationMode);
        public static Image baseComponent24 = ImageResize(Resources.Base_Component, largeIcon, largeIcon, imageInterpolationMode);
        public static Image componentLibrary16 = ImageResize(Resources.Component_Library, smallIcon, smallIcon, imageInterpolationMode);
        public static Image componentLibrary24 = ImageResize(Resources.Component_Library, largeIcon, largeIcon, imageInterpolationMode);
        public static Image bulletBlack16 = ImageResize(Resources.Bullet_Black, smallIcon, smallIcon, imageInterpolationMode);
        /// <summary>
        /// Passes a literal 48 instead of a size field. This and resistorSymbol are the only
        /// 48-pixel entries.
        /// </summary>
        public static Image capacitorSymbol = ImageResize(Resources.Capacitor_Symbol, 48, 48, imageInterpolationMode);
        public static Image captureInfo1 = ImageResize(Resources.Capture_Info_1, smallIcon, smallIcon, imageInterpolationMode);
        public static Image captureInfo2 = ImageResize(Resources.Capture_Info_2, smallIcon, smallIcon, imageInterpolationMode);
        public static Image captureInfo3 = ImageResize(Resources.Capture_Info_3, smallIcon, smallIcon, imageInterpolationMode);
        public static Image captureInfo4 = ImageResize(Resources.Capture_Info_4, smallIcon, smallIcon, imageInterpolationMode);
        public static Image cart16 = ImageResize(Resources.Cart, smallIcon, smallIcon, imageInterpolationMode);
        public static Image cart24 = ImageResize(Resources.Cart, largeIcon, largeIcon, imageInterpolationMode);
        public static Image cartPut16 = ImageResize(Resources.Cart_Put_16, largeIcon, largeIcon, imageInterpolationMode);
        public static Image categories16 = ImageResize(Resources.Category_16, smallIcon, smallIcon, imageInterpolationMode);
        public static Image checkmarkOrange16 = ImageResize(Resources.Accept_Orange, smallIcon, smallIcon, imageInterpolationMode);
        public static Image checkmarkGreen16 = ImageResize(Resources.Accept_Green, smallIcon, smallIcon, imageInterpolationMode);
        public static Image checkmarkBlue16 = ImageResize(Resources.Accept_Blue, smallIcon, smallIcon, imageInterpolationMode);
        public static Image checkmarkPink16 = ImageResize(Resources.Accept_Pink, smallIcon, smallIcon, imageInterpolationMode);
        public static Image alnevioLogo24 = ImageResize(Resources.Alnevio_Logo_32, largeIcon, largeIcon, imageInterpolationMode);
        /// <summary>
        /// Passes a literal 32, the same value largeIcon holds. The next field is the only 64-pixel
        /// entry, drawn from a separate, larger resource.
        /// </summary>
        public static Image alnevioLogo32 = ImageResize(Resources.Alnevio_Logo_32, 32, 32, imageInterpolationMode);
        public static Image alnevioLogo64 = ImageResize(Resources.Alnevio_Logo_64, 64, 64, imageInterpolationMode);
        public static Image clone16 = ImageResize(Resources.Clone, smallIcon, smallIcon, imageInterpolationMode);
        public static Image close16 = ImageResize(Resources.Close, smallIcon, smallIcon, imageInterpolationMode);
        public static Image close24 = ImageResize(Resources.Close, largeIcon, largeIcon, imageInterpolationMode);
        public static Image cloudComponentAdd24 = ImageResize(Resources.Cloud_Component_Add, largeIcon, largeIcon, imageInterpolationMode);
        public static Image cloudSearchResults16 = ImageResize(Resources.Cloud_Search_Results_16, smallIcon, smallIcon, imageInterpolationMode);
        public static Image collapse16 = ImageResize(Resources.Toggle_Collapse, smallIcon, smallIcon, imageInterpolationMode);
        public static Image cog16 = ImageResize(Resources.Cog, smallIcon, smallIcon, imageInterpolationMode);
        public static Image cogEdit16 = ImageResize(Resources.Cog_Edit, smallIcon, smallIcon, imageInterpolationMode);
        /// <summary>
        /// collapse9 and expand9 pass a literal 9 for both sides; no size field holds that value.
        /// </summary>
        public static Image collapse9 = ImageResize(Resources.Collapse, 9, 9, imageInterpolationMode);
        public static Image compare16 = ImageResize(Resources.Balance, smallIcon, smallIcon, imageInterpolationMode);
        public static Image compare24 = ImageResize(Resources.Balance, largeIcon, largeIcon, imageInterpolationMode);
        public static Image componentClasses16 = ImageResize(Resources.Component_Classes, smallIcon, smallIcon, imageInterpolationMode);
        public static Image components16 = ImageResize(Resources.Components, smallIcon, smallIcon, imageInterpolationMode);
        public static Image components24 = ImageResize(Resources.Components, largeIcon, largeIcon, imageInterpolationMode);
        public static Image componentsAdd24 = ImageResize(Resources.Components_Add, largeIcon, largeIcon, imageInterpolationMode);
        public static Image configurationFile16 = ImageResize(Resources.Configuration_File, smallIcon, smallIcon, imageInterpolationMode);
        public static Image configurationFile24 = ImageResize(Resources.Configuration_File, largeIcon, largeIcon, imageInterpolationMode);
        public static Image configuration16 = ImageResize(Resources.Gear_In, smallIcon, smallIcon, imageInterpolationMode);
        public static Image configuration24 = ImageResize(Resources.Gear_In, largeIcon, largeIcon, imageInterpolationMode);
        public static Image columnTag16 = ImageResize(Resources.Product_Version_Reference, smallIcon, smallIcon, imageInterpolationMode);
        public static Image copy16 = ImageResize(Resources.Document_Copy, smallIcon, smallIcon, imageInterpolationMode);
        public static Image copy24 = ImageResize(Resources.Document_Copy, largeIcon, largeIcon, imageInterpolationMode);
        public static Image create16 = ImageResize(Resources.Wand, smallIcon, smallIcon, imageInterpolationMode);
        public static Image create24 = ImageResize(Resources.Wand, largeIcon, largeIcon, imageInterpolationMode);
        public static Image createODBCProfile24 = ImageResize(Resources.Create_ODBC_Profile, largeIcon, largeIcon, imageInterpolationMode);
        public static Image createProductVersion16 = ImageResize(Resources.Create_Product_Version, smallIcon, smallIcon, imageInterpolationMode);
        public static Image createProductVersion24 = ImageResize(Resources.Create_Product_Version, largeIcon, largeIcon, imageInterpolationMode);
        public static Image csvExport24 = ImageResize(Resources.CSV_Export, largeIcon, largeIcon, imageInterpolationMode);
        public static Image currency16 = ImageResize(Resources.Currency, smallIcon, smallIcon, imageInterpolationMode);
        public static Image customAttributes24 = ImageResize(Resources.Setting_Tools, largeIcon, largeIcon, imageInterpolationMode);
        public static Image databaseManagement24 = ImageResize(Resources.Database_Management, largeIcon, largeIcon, imageInterpolationMode);
        public static Image databaseGo24 = ImageResize(Resources.Database_Go, largeIcon, largeIcon, imageInterpolationMode);
        public static Image databaseConnect16 = ImageResize(Resources.Database_Connect, smallIcon, smallIcon, imageInterpolationMode);
        public static Image databaseConnect24 = ImageResize(Resources.Database_Connect, largeIcon, largeIcon, imageInterpolationMode);
        public static Image databaseSync24 = ImageResize(Resources.Database_Sync, largeIcon, largeIcon, imageInterpolationMode);
        public static Image datasheet16 = ImageResize(Resources.File_Extension_Pdf, smallIcon, smallIcon, imageInterpolationMode);
        public static Image datasheet24 = ImageResize(Resources.File_Extension_Pdf, largeIcon, largeIcon, imageInterpolationMode);
        public static Image delete16 = ImageResize(Resources.Delete, smallIcon, smallIcon, imageInterpolationMode);
        public static Image designator16 = ImageResize(Resources.Designator, smallIcon, smallIcon, imageInterpolationMode);
        public static Image designatorAdd16 = ImageResize(Resources.Designator_Add, smallIcon, smallIcon, imageInterpolationMode);
        public static Image designatorDelete16 = ImageResize(Resources.Designator_Delete, smallIcon, smallIcon, imageInterpolationMode);
        public static Image designatorEdit16 = ImageResize(Resources.Designator_Edit, smallIcon, smallIcon, imageInterpolationMode);
        public static Image designatorMultiQuantity16 = ImageResize(Resources.Designator_Multiple_Quantity, smallIcon, smallIcon, imageInterpolationMode);
        public static Image differenceViewer16 = ImageResize(Resources.Edit_Diff, smallIcon, smallIcon, imageInterpolationMode);
        public static Image differenceViewer24 = ImageResize(Resources.Edit_Diff, largeIcon, largeIcon, imageInterpolationMode);
        public static Image displayOptions24 = ImageResize(Resources.Display_Options, largeIcon, largeIcon, imageInterpolationMode);
        public static Image download24 = ImageResize(Resources.Download, largeIcon, largeIcon, imageInterpolationMode);
        public static Image ecadModels16 = ImageResize(Resources.ECAD_Models, smallIcon, smallIcon, imageInterpolationMode);
        public static Image ecadModels24 = ImageResize(Resources.ECAD_Models, largeIcon, largeIcon, imageInterpolationMode);
        public static Image excelOpen16 = ImageResize(Resources.Excel_Open, smallIcon, smallIcon, imageInterpolationMode);
        public static Image excelOpen24 = ImageResize(Resources.Excel_Open, largeIcon, largeIcon, imageInterpolationMode);
        public static Image expand9 = ImageResize(Resources.Expand, 9, 9, imageInterpolationMode);
        public static Image fileManager16 = ImageResize(Resources.File_Manager, smallIcon, smallIcon, imageInterpolationMode);
        public static Image fileManager24 = ImageResize(Resources.File_Manager, largeIcon, largeIcon, imageInterpolationMode);
        public static Image fileOpen16 = ImageResize(Resources.Folder, smallIcon, smallIcon, imageInterpolationMode);
        public static Image filter16 = ImageResize(Resources.Filter, smallIcon, smallIcon, imageInterpolationMode);
        public static Image filter24 = ImageResize(Resources.Filter, largeIcon, largeIcon, imageInterpolationMode);
        public static Image filterAdd24 = ImageResize(Resources.Filter_Add, largeIcon, largeIcon, imageInterpolationMode);
        public static Image filterDelete24 = ImageResize(Resources.Filter_Delete, largeIcon, largeIcon, imageInterpolationMode);
        public static Image filterManage24 = ImageResize(Resources.Filter_Manage, largeIcon, largeIcon, imageInterpolationMode);
        public static Image flushCache24 = ImageResize(Resources.Broom, largeIcon, largeIcon, imageInterpolationMode);
        public static Image expand16 = ImageResize(Resources.Toggle_Expand, smallIcon, smallIcon, imageInterpolationMode);
        public static Image fullMenu24 = ImageResize(Resources.Full_Menu, largeIcon, largeIcon, imageInterpolationMode);
        public static Image group16 = ImageResize(Resources.Shape_Group, smallIcon, smallIcon, imageInterpolationMode);
        public static Image group24 = ImageResize(Resources.Shape_Group, largeIcon, largeIcon, imageInterpolationMode);
        public static Image hand16 = ImageResize(Resources.Hand_Point, smallIcon, smallIcon, imageInterpolationMode);
        public static Image help16 = ImageResize(Resources.Support, smallIcon, smallIcon, imageInterpolationMode);
        public static Image help24 = ImageResize(Resources.Support, largeIcon, largeIcon, imageInterpolationMode);
        public static Image hide16 = ImageResize(Resources.Lightbulb_Off, smallIcon, smallIcon, imageInterpolationMode);
        public static Image historic16 = ImageResize(Resources.Historic, smallIcon, smallIcon, imageInterpolationMode);
        public static Image historic24 = ImageResize(Resources.Historic, largeIcon, largeIcon, imageInterpolationMode);
        public static Image showMe24 = ImageResize(Resources.Hand_Property, largeIcon, largeIcon, imageInterpolationMode);
        public static Image importPreview24 = ImageResize(Resources.Product_Import_Preview, largeIcon, largeIcon, imageInterpolationMode);
        public static Image information16 = ImageResize(Resources.Information, smallIcon, smallIcon, imageInterpolationMode);
        public static Image information24 = ImageResize(Resources.Information, largeIcon, largeIcon, imageInterpolationMode);
        public static Image jumpTo16 = ImageResize(Resources.Jump_To_16, smallIcon, smallIcon, imageInterpolationMode);
        public static Image libraryCompare16 = ImageResize(Resources.Library_Compare, smallIcon, smallIcon, imageInterpolationMode);
        public static Image libraryCompare24 = ImageResize(Resources.Library_Compare, largeIcon, largeIcon, imageInterpolationMode);
        public static Image lifecycle16 = ImageResize(Resources.Lifecycle, smallIcon, smallIcon, imageInterpolationMode);
        public static Image lifecycle24 = ImageResize(Resources.Lifecycle, largeIcon, largeIcon, imageInterpolationMode);
        public static Image link16 = ImageResize(Resources.Link, smallIcon, smallIcon, imageInterpolationMode);
        public static Image linkAdd16 = ImageResize(Resources.Link_Add, smallIcon, smallIcon, imageInterpolationMode);
        public static Image linkBreak16 = ImageResize(Resources.Link_Break, smallIcon, smallIcon, imageInterpolationMode);
        public static Image linkDeleted16 = ImageResize(Resources.Link_Delete, smallIcon, smallIcon, imageInterpolationMode);
        public static Image linkWarning16 = ImageResize(Resources.Link_Warning, smallIcon, smallIcon, imageInterpolationMode);
        public static Image lock16 = ImageResize(Resources.Lock, smallIcon, smallIcon, imageInterpolationMode);
        public static Image manageViews24 = ImageResize(Resources.View_Manager, largeIcon, largeIcon, imageInterpolationMode);
        public static Image manufacturerComponent16 = ImageResize(Resources.Manufacturer_Component, smallIcon, smallIcon, imageInterpolationMode);
        public static Image manufacturerComponent24 = ImageResize(Resources.Manufacturer_Component, largeIcon, largeIcon, imageInterpolationMode);
        public static Image marketplace16 = ImageResize(Resources.Marketplace, smallIcon, smallIcon, imageInterpolationMode);
        public static Image marketplace24 = ImageResize(Resources.Marketplace, largeIcon, largeIcon, imageInterpolationMode);
        public static Image merge16 = ImageResize(Resources.Merge, smallIcon, smallIcon, imageInterpolationMode);
        public static Image unmerge16 = ImageResize(Resources.Unmerge, smallIcon, smallIcon, imageInterpolationMode);
        public static Image merged16 = ImageResize(Resources.Merged, smallIcon, smallIcon, imageInterpolationMode);
        /// <summary>
        /// The only 12-pixel entry. It draws from the same Filter resource as filter16 and
        /// filter24, but each resized result is a separate Bitmap, so the three share no pixels.
        /// </summary>
        public static Image filter12 = ImageResize(Resources.Filter, 12, 12, imageInterpolationMode);
        public static Image notesAlarms16 = ImageResize(Resources.Notes_Alarms, smallIcon, smallIcon, imageInterpolationMode);
        public static Image notesAlarms24 = ImageResize(Resources.Notes_Alarms, largeIcon, largeIcon, imageInterpolationMode);
        public static Image notesEdit16 = ImageResize(Resources.Notes_Edit, smallIcon, smallIcon, imageInterpolationMode);
        public static Image notesExist16 = ImageResize(Resources.Notes_Exist, smallIcon, smallIcon, imageInterpolationMode);
        public static Image orphan16 = ImageResize(Resources.Help, smallIcon, smallIcon, imageInterpolationMode);
        public static Image odbcExcelLink24 = ImageResize(Resources.Excel_ODBC_Link, largeIcon, largeIcon, imageInterpolationMode);
        public static Image onlineUpdateComponentLibrary24 = ImageResize(Resources.Online_Update_Component_Library, largeIcon, largeIcon, imageInterpolationMode);
        public static Image openInExcel24 = ImageResize(Resources.Open_In_Excel, largeIcon, largeIcon, imageInterpolationMode);
        public static Image orders16 = ImageResize(Resources.Orders, smallIcon, smallIcon, imageInterpolationMode);
        public static Image orders24 = ImageResize(Resources.Orders, largeIcon, largeIcon, imageInterpolationMode);
        public static Image orderPlace24 = ImageResize(Resources.Basket_Add, largeIcon, largeIcon, imageInterpolationMode);
        public static Image orderCreate24 = ImageResize(Resources.Create_Order, largeIcon, largeIcon, imageInterpolationMode);
        public static Image orderConfirm24 = ImageResize(Resources.Order_Confirmed, largeIcon, largeIcon, imageInterpolationMode);
        public static Image orderReceive24 = ImageResize(Resources.Order_Received, largeIcon, largeIcon, imageInterpolationMode);
        public static Image orderComplete24 = ImageResize(Resources.Order_Complete, largeIcon, largeIcon, imageInterpolationMode);
        public static Image partNumberPrefix16 = ImageResize(Resources.Molecule, smallIcon, smallIcon, imageInterpolationMode);
        public static Image partNumberPrefix24 = ImageResize(Resources.Molecule, largeIcon, largeIcon, imageInterpolationMode);
        public static Image popout24 = ImageResize(Resources.Popout_Arrow, largeIcon, largeIcon, imageInterpolationMode);
        public static Image proSubscription16 = ImageResize(Resources.Pro_Subscription, smallIcon, smallIcon, imageInterpolationMode);
        public static Image proSubscription24 = ImageResize(Resources.Pro_Subscription, largeIcon, largeIcon, imageInterpolationMode);
        public static Image product16 = ImageResize(Resources.Product, smallIcon, smallIcon, imageInterpolationMode);
        public static Image product24 = ImageResize(Resources.Product, largeIcon, largeIcon, imageInterpolationMode);
        public static Image productBOM16 = ImageResize(Resources.Product_BOM, smallIcon, smallIcon, imageInterpolationMode);
        public static Image productBOM24 = ImageResize(Resources.Product_BOM, largeIcon, largeIcon, imageInterpolationMode);
        public static Image productAdd16 = ImageResize(Resources.Product_Add, smallIcon, smallIcon, imageInterpolationMode);
        public static Image productAdd24 = ImageResize(Resources.Product_Add, largeIcon, largeIcon, imageInterpolationMode);
        public static Image productCompare16 = ImageResize(Resources.Product_Compare, smallIcon, smallIcon, imageInterpolationMode);
        public static Image productCompare24 = ImageResize(Resources.Product_Compare, largeIcon, largeIcon, imageInterpolationMode);
        public static Image productCopy24 = ImageResize(Resources.Product_Copy, largeIcon, largeIcon, imageInterpolationMode);
        public static Image productExport16 = ImageResize(Resources.Product_Export, smallIcon, smallIcon, imageInterpolationMode);
        public static Image productExport24 = ImageResize(Resources.Product_Export, largeIcon, largeIcon, imageInterpolationMode);
        public static Image productImport16 = ImageResize(Resources.Product_Import, smallIcon, smallIcon, imageInterpolationMode);
        public static Image productImport24 = ImageResize(Resources.Product_Import, largeIcon, largeIcon, imageInterpolationMode);
        public static Image productImportOpen24 = ImageResize(Resources.Product_Import_Open, largeIcon, largeIcon, imageInterpolationMode);
        public static Image productSave24 = ImageResize(Resources.Product_Save, largeIcon, largeIcon, imageInterpolationMode);
        public static Image productStructure16 = ImageResize(Resources.Product_Version_With_Sub_Assemblies, smallIcon, smallIcon, imageInterpolationMode);
        public static Image productStructure24 = ImageResize(Resources.Product_Version_With_Sub_Assemblies, largeIcon, largeIcon, imageInterpolationMode);
        public static Image productVersion16 = ImageResize(Resources.Product_Version, smallIcon, smallIcon, imageInterpolationMode);
        public static Image productVersion24 = ImageResize(Resources.Product_Version, largeIcon, largeIcon, imageInterpolationMode);
        public static Image productVersionReference16 = ImageResize(Resources.Product_Version_Reference, smallIcon, smallIcon, imageInterpolationMode);
        public static Image productVersionReference24 = ImageResize(Resources.Product_Version_Reference, largeIcon, largeIcon, imageInterpolationMode);
        public static Image productVersionSubAssembly16 = ImageResize(Resources.Product_Version_Sub_Assembly, smallIcon, smallIcon, imageInterpolationMode);
        public static Image productVersionSubAssembly24 = ImageResize(Resources.Product_Version_Sub_Assembly, largeIcon, largeIcon, imageInterpolationMode);
        public static Image productVersionWithSubAssemblies16 = ImageResize(Resources.Product_Version_With_Sub_Assemblies, smallIcon, smallIcon, imageInterpolationMode);
        public static Image productVersionWithSubAssemblies24 = ImageResize(Resources.Product_Version_With_Sub_Assemblies, largeIcon, largeIcon, imageInterpolationMode);
        public static Image quotes16 = ImageResize(Resources.Quotes_Orders, smallIcon, smallIcon, imageInterpolationMode);
        public static Image quotes24 = ImageResize(Resources.Quotes_Orders, largeIcon, largeIcon, imageInterpolationMode);
        public static Image realTime16 = ImageResize(Resources.Real_Time, smallIcon, smallIcon, imageInterpolationMode);
        public static Image realTime24 = ImageResize(Resources.Real_Time, largeIcon, largeIcon, imageInterpolationMode);
        public static Image realTimeUpdate16 = ImageResize(Resources.Update, smallIcon, smallIcon, imageInterpolationMode);
        public static Image realTimeUpdate24 = ImageResize(Resources.Update, largeIcon, largeIcon, imageInterpolationMode);
        public static Image realTimeUpdate0Deg16 = ImageResize(Resources.Real_Time_Update_0, smallIcon, smallIcon, imageInterpolationMode);
        public static Image realTimeUpdate30Deg16 = ImageResize(Resources.Real_Time_Update_0, smallIcon, smallIcon, imageInterpolationMode);
        public static Image realTimeUpdate60Deg16 = ImageResize(Resources.Real_Time_Update_0, smallIcon, smallIcon, imageInterpolationMode);
        public static Image realTimeUpdate90Deg16 = ImageResize(Resources.Real_Time_Update_90, smallIcon, smallIcon, imageInterpolationMode);
        public static Image realTimeUpdate120Deg16 = ImageResize(Resources.Real_Time_Update_90, smallIcon, smallIcon, imageInterpolationMode);
        public static Image realTimeUpdate150Deg16 = ImageResize(Resources.Real_Time_Update_90, smallIcon, smallIcon, imageInterpolationMode);
        public static Image realTimeUpdateFail16 = ImageResize(Resources.Real_Time_Update_Fail, smallIcon, smallIcon, imageInterpolationMode);
        public static Image realTimeUpdatePass16 = ImageResize(Resources.Real_Time_Update, smallIcon, smallIcon, imageInterpolationMode);
        public static Image relationshipMap16 = ImageResize(Resources.Relationship_Map, smallIcon, smallIcon, imageInterpolationMode);
        public static Image relationshipMap24 = ImageResize(Resources.Relationship_Map, largeIcon, largeIcon, imageInterpolationMode);
        public static Image replaced16 = ImageResize(Resources.Replaced, smallIcon, smallIcon, imageInterpolationMode);
        public static Image reportsQueries16 = ImageResize(Resources.Analytics_Reports, smallIcon, smallIcon, imageInterpolationMode);
        public static Image reportsQueries24 = ImageResize(Resources.Analytics_Reports, largeIcon, largeIcon, imageInterpolationMode);
        /// <summary>
        /// The second 48-pixel entry, sized to match capacitorSymbol.
        /// </summary>
        public static Image resistorSymbol = ImageResize(Resources.Resistor_Symbol, 48, 48, imageInterpolationMode);
        public static Image restore16 = ImageResize(Resources.Arrow_Rotate_Clockwise, smallIcon, smallIcon, imageInterpolationMode);
        public static Image revisionHistory16 = ImageResize(Resources.Clock_History, smallIcon, smallIcon, imageInterpolationMode);
        public static Image revisionHistory24 = ImageResize(Resources.Clock_History, largeIcon, largeIcon, imageInterpolationMode);
        public static Image saveConfig24 = ImageResize(Resources.Database_Save, largeIcon, largeIcon, imageInterpolationMode);
        public static Image saveAs24 = ImageResize(Resources.Save_As, largeIcon, largeIcon, imageInterpolationMode);
        public static Image saveAsExcel24 = ImageResize(Resources.Save_As_Excel, largeIcon, largeIcon, imageInterpolationMode);
        public static Image saveDraftOrder24 = ImageResize(Resources.Save_Draft_Order, largeIcon, largeIcon, imageInterpolationMode);
        public static Image sellInventoryAdd16 = ImageResize(Resources.Add_Sell_Inventory, smallIcon, smallIcon, imageInterpolationMode);
        public static Image sellInventoryAdd24 = ImageResize(Resources.Add_Sell_Inventory, largeIcon, largeIcon, imageInterpolationMode);
        public static Image sellInventory16 = ImageResize(Resources.Sell_Inventory, smallIcon, smallIcon, imageInterpolationMode);
        public static Image sellInventory24 = ImageResize(Resources.Sell_Inventory, largeIcon, largeIcon, imageInterpolationMode);
        public static Image show16 = ImageResize(Resources.Lightbulb, smallIcon, smallIcon, imageInterpolationMode);
        public static Image spreadsheetAnalysis16 = ImageResize(Resources.Spreadsheet_Analysis, smallIcon, smallIcon, imageInterpolationMode);
        public static Image spreadsheetAnalysis24 = ImageResize(Resources.Spreadsheet_Analysis, largeIcon, largeIcon, imageInterpolationMode);
        public static Image spreadsheetExport16 = ImageResize(Resources.Spreadsheet_Export, smallIcon, smallIcon, imageInterpolationMode);
        public static Image spreadsheetExport24 = ImageResize(Resources.Spreadsheet_Export, largeIcon, largeIcon, imageInterpolationMode);
        public static Image spreadsheetScan16 = ImageResize(Resources.Spreadsheet_Scan, smallIcon, smallIcon, imageInterpolationMode);
        public static Image spreadsheetScan24 = ImageResize(Resources.Spreadsheet_Scan, largeIcon, largeIcon, imageInterpolationMode);
        public static Image statistics16 = ImageResize(Resources.Statistics, smallIcon, smallIcon, imageInterpolationMode);
        public static Image statistics24 = ImageResize(Resources.Statistics, largeIcon, largeIcon, imageInterpolationMode);
        public static Image supplierComponent16 = ImageResize(Resources.Supplier_Component, smallIcon, smallIcon, imageInterpolationMode);
        public static Image supplierComponent24 = ImageResize(Resources.Supplier_Component, largeIcon, largeIcon, imageInterpolationMode);
        public static Image supplierPartNumberSelect16 = ImageResize(Resources.Select_Component, smallIcon, smallIcon, imageInterpolationMode);
        /// <summary>
        /// The only field that passes mediumIcon. It sits between the 16- and 32-pixel entries
        /// beside it, all drawn from the Select_Component resource.
        /// </summary>
        public static Image supplierPartNumberSelect24 = ImageResize(Resources.Select_Component, mediumIcon, mediumIcon, imageInterpolationMode);
        public static Image supplierPartNumberSelect32 = ImageResize(Resources.Select_Component, largeIcon, largeIcon, imageInterpolationMode);
        public static Image transparent16 = ImageResize(Resources.Transparent, smallIcon, smallIcon, imageInterpolationMode);
        public static Image tileHorizontal16 = ImageResize(Resources.Tile_Horizontal, smallIcon, smallIcon, imageInterpolationMode);
        public static Image tileVertical16 = ImageResize(Resources.Tile_Vertical, smallIcon, smallIcon, imageInterpolationMode);
        public static Image ungroup16 = ImageResize(Resources.Shape_Ungroup, smallIcon, smallIcon, imageInterpolationMode);
        public static Image update16 = ImageResize(Resources.Update, smallIcon, smallIcon, imageInterpolationMode);
        public static Image update24 = ImageResize(Resources.Update, largeIcon, largeIcon, imageInterpolationMode);
        public static Image upload24 = ImageResize(Resources.Upload, largeIcon, largeIcon, imageInterpolationMode);
        public static Image views24 = ImageResize(Resources.Views, largeIcon, largeIcon, imageInterpolationMode);
        public static Image warning16 = ImageResize(Resources.Warning, smallIcon, smallIcon, imageInterpolationMode);
        public static Image webBrowser16 = ImageResize(Resources.Add_Sell_Inventory, smallIcon, smallIcon, imageInterpolationMode);
        public static Image webBrowser24 = ImageResize(Resources.Add_Sell_Inventory, largeIcon, largeIcon, imageInterpolationMode);
        public static Image workflow16 = ImageResize(Resources.Blackboard_Steps, smallIcon, smallIcon, imageInterpolationMode);
        public static Image workflow24 = ImageResize(Resources.Blackboard_Steps, largeIcon, largeIcon, imageInterpolationMode);
        public static Image wishlist16 = ImageResize(Resources.Wishlist, smallIcon, smallIcon, imageInterpolationMode);
        public static Image wishlist24 = ImageResize(Resources.Wishlist, largeIcon, largeIcon, imageInterpolationMode);

        /// <summary>
        /// The price icons draw from two resources, each requested at two sizes, and every resized
        /// result is its own Bitmap.
        /// </summary>
        public static Image compositePrice24 = ImageResize(Resources.Composite_Price, largeIcon, largeIcon, imageInterpolationMode);
        public static Image splitPrice24 = ImageResize(Resources.Split_Price_png, largeIcon, largeIcon, imageInterpolationMode);
        public static Image compositePrice16 = ImageResize(Resources.Composite_Price, smallIcon, largeIcon, imageInterpolationMode);
        public static Image splitPrice16 = ImageResize(Resources.Split_Price_png, smallIcon, largeIcon, imageInterpolationMode);

        /// <summary>
        /// These service status fields reuse resources that other fields also load, namely
        /// Accept_Green, Delete and Warning_Gray. Each resized result is still its own object, so
        /// disposing one leaves the others with the same source intact.
        /// </summary>
        public static Image serviceOK16 = ImageResize(Resources.Accept_Green, smallIcon, smallIcon, imageInterpolationMode);
        public static Image serviceFault16 = ImageResize(Resources.Delete, smallIcon, smallIcon, imageInterpolationMode);
        public static Image serviceNotEnabled16 = ImageResize(Resources.Warning_Gray, smallIcon, smallIcon, imageInterpolationMode);
        public static Image serviceStatusPending16 = ImageResize(Resources.Warning_Gray, smallIcon, smallIcon, imageInterpolationMode);

        /// <summary>
        /// Two fields built from the same resource at the same size are distinct objects once a
        /// resize has happened. Reference equality between statusOK16 and serviceOK16, for example,
        /// is then false even though their pixels match.
        /// </summary>
        public static Image statusOK16 = ImageResize(Resources.Accept_Green, smallIcon, smallIcon, imageInterpolationMode);
        public static Image statusWarn16 = ImageResize(Resources.Warning, smallIcon, smallIcon, imageInterpolationMode);
        public static Image statusFail16 = ImageResize(Resources.Delete, smallIcon, smallIcon, imageInterpolationMode);

        #endregion
    }
}
