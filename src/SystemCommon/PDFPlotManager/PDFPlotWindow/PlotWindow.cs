/*
 * Plots one rectangular window of a layout to a PDF file. GetPlotSettings copies the layout's page
 * setup and then overrides its settings. The device is a fixed PDF driver, and the paper size is
 * looked up from the window's width and height. The window is converted from UCS to DCS, with
 * millimetre units, no rotation and scale-to-fit. ToPDF validates these settings and turns
 * background plotting off. It waits out any foreground plot, then drives the plot engine through
 * one document with one page behind a progress dialog. Every helper rethrows failures wrapped with
 * ex.ToString.
 */
using System;
using System.Windows.Forms;

using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.PlottingServices;

using CKB.DotNet.CSharpLib;
using CKB.DotNet.ZwCAD.CSharpLib.Plot;
using CKB.DotNet.ZwCAD.CSharpLib.CadDocument;
using CKB.DotNet.ZwCAD.CSharpLib.CadCoordinate;

using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem;


namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PDFPlotManager.PDFPlotWindow
{
    /// <summary>
    /// PlotWindow
    /// </summary>
    public  class PlotWindow
    {
        /// <summary>
        /// 根据选择的范围区域打印到PDF通过模型空间
        /// </summary>
        /// <param name="myPlotRange">打印范围</param>
        public static void ToPDF(Document doc, Layout layout, PlotWindowInfo myPlotWindowInfo)
        {
            // GetPlotSettings must run first; its device, paper and window checks throw before the
            // plot engine is touched.
            try
            {
                //获取打印范围设置信息
                PlotSettings plotSettings = GetPlotSettings(doc, layout, myPlotWindowInfo);

                //设置PlotInfo
                PlotInfo plotInfo = new PlotInfo();
                plotInfo.Layout = layout.ObjectId;
                // The settings are only an override for this plot, so the layout's own page setup
                // in the drawing is left as it was.
                plotInfo.OverrideSettings = plotSettings;

                //检查PlotSetting设置，进行有效性检测
                PlotInfoValidator plotInfoValid = new PlotInfoValidator();
                plotInfoValid.MediaMatchingPolicy = MatchingPolicy.MatchEnabled;
                // Validate throws when the overridden settings cannot be used, which the catch
                // rewraps.
                plotInfoValid.Validate(plotInfo);

                //不采用后台打印设置
                ZwSoft.ZwCAD.ApplicationServices.Application.SetSystemVariable("BACKGROUNDPLOT", 0);

                #region 检查打印是否是空闲状态
                //检测打印是否是空闲状态
                while (PlotFactory.ProcessPlotState == ProcessPlotState.ForegroundPlotInProgress)
                {
                    // Busy-waits until any foreground plot ends. Only the NotPlotting state goes
                    // on to plot; any other state, such as a background plot, is reported as an
                    // error below.
                    System.Threading.Thread.Sleep(10);
                }
                #endregion

                #region 打印DWG文档

                //如果打印状态是空闲状态
                if (PlotFactory.ProcessPlotState == ProcessPlotState.NotPlotting)
                {
                    //执行打印设置
                    using (PlotEngine plotEngine = PlotFactory.CreatePublishEngine())
                    {
                        // Arguments: not a preview, one sheet, and with a cancel-sheet button.
                        using (PlotProgressDialog plotProgressDialog = new PlotProgressDialog(false, 1, true))
                        {
                            #region 设置打印进度对话框

                            //设置进度对话框基本信息
                            plotProgressDialog.set_PlotMsgString(PlotMessageIndex.DialogTitle, "打印进度");
                            plotProgressDialog.set_PlotMsgString(PlotMessageIndex.CancelJobButtonMessage, "取消打印");
                            // The cancel-sheet button gets its own label, beside the cancel-job one.
                            plotProgressDialog.set_PlotMsgString(PlotMessageIndex.CancelSheetButtonMessage, "取消图纸");
                            plotProgressDialog.LowerPlotProgressRange = 0;
                            plotProgressDialog.UpperPlotProgressRange = 100;
                            plotProgressDialog.PlotProgressPos = 0;

                            #endregion

                            #region 打印设置

                            //第一张图纸开始
                            plotProgressDialog.OnBeginPlot();
                            plotProgressDialog.IsVisible = true;

                            //开始打印
                            plotEngine.BeginPlot(plotProgressDialog, null);

                            //PDF文件相关
                            string outFilePath = myPlotWindowInfo.OutPutFolderPath + "\\" + myPlotWindowInfo.OutPutName;

                            //编辑打印数据
                            plotEngine.BeginDocument(plotInfo, doc.Name, null, 1, true, outFilePath);

                            //设置进度对话框当前打印的文件和图纸名称
                            plotProgressDialog.set_PlotMsgString(PlotMessageIndex.StatusMsgString, "正在打印 " + doc.Name + " - " + layout.LayoutName);

                            //开始打印当前图纸
                            plotProgressDialog.OnBeginSheet();

                            //设置进度对话框
                            plotProgressDialog.LowerPlotProgressRange = 0;
                            plotProgressDialog.UpperPlotProgressRange = 100;
                            plotProgressDialog.PlotProgressPos = 0;

                            //打印页
                            PlotPageInfo ppi = new PlotPageInfo();
                            // true marks this as the last page, since each call plots exactly one
                            // window.
                            plotEngine.BeginPage(ppi, plotInfo, true, null);
                            // Nothing runs between the begin and end of graphics generation; the
                            // engine renders the page itself.
                            plotEngine.BeginGenerateGraphics(null);
                            plotEngine.EndGenerateGraphics(null);
                            plotEngine.EndPage(null);

                            //结束打印页
                            plotProgressDialog.PlotProgressPos = 100;
                            plotProgressDialog.OnEndSheet();
                            // The document is ended after the page and before the plot, matching
                            // the order the Begin calls opened them.
                            plotEngine.EndDocument(null);

                            //结束打印文档
                            plotProgressDialog.PlotProgressPos = 100;
                            plotProgressDialog.OnEndPlot();
                            plotEngine.EndPlot(null);

                            #endregion

                        }
                    }
                }
                else
                {
                    throw new Exception("打印机正在后台打印，不能打印：" + myPlotWindowInfo.OutPutName);
                }

                #endregion

            }
            catch (Exception ex)
            {
                // Whatever failed inside, including the busy-printer case above, reaches the
                // caller with this prefix and the full inner text.
                throw new Exception("窗口打印PDF出错：" + ex.ToString());
            }
        }

        /// <summary>
        /// 根据选择的范围区域打印到PDF通过模型空间
        /// </summary>
        /// <param name="myPlotRange">打印范围</param>
        private static PlotSettings GetPlotSettings(Document doc, Layout layout, PlotWindowInfo myPlotWindowInfo)
        {
            // The paper lookup and device check run before PlotSettings is created, so an
            // unsupported frame size fails before any settings change.
            try
            {
                #region 打印前准备信息

                //设置打印机：DWG To PDF.pc5、SVG To PDFPower.pc5、HTML To PDFPower.pc5、XML To PDFPower.pc5
                string plotDevice = GetPlotDevice();

                //获取窗口打印
                Extents2d plotWindowExtent2d = GetPlotWindowExtents2d(doc, myPlotWindowInfo);

                //根据打印的窗口区域范围，获取该区域的图纸大小，ISO A0、ISO A1、ISO A2、ISO A3、ISO A4、GB_A1、GB_A2、GB_A3
                string plotPaperSize = GetPlotPaperSize(myPlotWindowInfo);

                //创建PlotSettings，克隆当前layout下page setting为模板
                PlotSettings plotSettings = new PlotSettings(layout.ModelType);

                //复制layout的PlotSetting
                plotSettings.CopyFrom(layout);

                //设置打印配置：打印机，选择图框范围，打印机中的图纸大小
                PlotSettingsValidator psValidator = PlotSettingsValidator.Current;
                // The media name read from configuration must be one the device offers, otherwise
                // this call fails and is rewrapped.
                psValidator.SetPlotConfigurationName(plotSettings, plotDevice, plotPaperSize);
                // The window area is set before the plot type is switched to Window below.
                psValidator.SetPlotWindowArea(plotSettings, plotWindowExtent2d);

                //设置打印尺寸为(毫米)，单位是：PlotPaperUnit.Inches, PlotPaperUnit.Millimeters，PlotPaperUnit.Pixels
                psValidator.SetPlotPaperUnits(plotSettings, PlotPaperUnit.Millimeters);

                //设置方向：PlotRotation.Degrees000，PlotRotation.Degrees090，PlotRotation.Degrees180，PlotRotation.Degrees270
                psValidator.SetPlotRotation(plotSettings, PlotRotation.Degrees000);

                //设置打印比例
                psValidator.SetUseStandardScale(plotSettings, true);

                //打印比例类型：StdScaleType.ScaleToFit，StdScaleType.PS_1_10，StdScaleType.PS_1_10_12_IN_CIVIL
                psValidator.SetStdScaleType(plotSettings, StdScaleType.ScaleToFit);

                //缩放自动调整
                psValidator.SetZoomToPaperOnUpdate(plotSettings, true);

                //打印类型，图纸打印：PlotType.Extents，图框内范围打印：PlotType.Window
                psValidator.SetPlotType(plotSettings, PlotType.Window);

                // This PlotSettings object is not added to the database; it lives only as the
                // PlotInfo override.
                return plotSettings;

                #endregion
            }
            catch (Exception ex)
            {
                throw new Exception("打印配置出错：" + ex.ToString());
            }
        }

        #region 相关函数

        /// <summary>
        /// 获取打印机
        /// </summary>
        /// <returns></returns>
        private static string GetPlotDevice()
        {
            try
            {
                // The device name is fixed; no other device is tried.
                string plotDeviceName = @"DWG to PDF POWER.pc5";
                //检测打印设备是否存在
                bool plotDeviceExists = AcadPlotDevice.PlotDeviceIsExsitsInCurrentSystem(plotDeviceName);
                //如果打印设备不存在
                if (plotDeviceExists == false)
                {
                    // This throw is caught by the catch below, so the message is wrapped twice
                    // before it reaches GetPlotSettings.
                    throw new Exception("系统中不存在打印机：" + plotDeviceName);
                }
                return plotDeviceName;
            }
            catch (Exception ex)
            {
                throw new Exception("获取打印机设备出错：" + ex.ToString());
            }
        }


        /// <summary>
        /// 获取打印的图纸大小
        /// </summary>
        /// <param name="myPlotRange">打印的范围</param>
        /// <returns></returns>
        private static string GetPlotPaperSize(PlotWindowInfo myPlotWindowInfo)
        {
            try
            {
                Point3d leftBottomPoint3d = myPlotWindowInfo.LeftBottomPoint3d;
                Point3d rightTopPoint3d = myPlotWindowInfo.RightTopPoint3d;
                // Width and height are absolute differences of the stored corners, so the corner
                // order does not matter. Example: (0,0) and (841,594) give 841 × 594.
                double mySelectionRangeWidth = Math.Abs(rightTopPoint3d.X - leftBottomPoint3d.X);
                double mySelectionRangeHeight = Math.Abs(rightTopPoint3d.Y - leftBottomPoint3d.Y);

                //读取PDFPloterConfig.xml配置文件中的规格和名称信息
                string designRigorName = PDFPloterConfig.ReadCanonicalMediaNameFromXmlFile(mySelectionRangeWidth, mySelectionRangeHeight, 2);

                //如果图纸的规格名称为空，则不符合出图的规格
                if (string.IsNullOrEmpty(designRigorName))
                {
                    throw new Exception("不能打印该大小的图框：" + mySelectionRangeWidth.ToString() + "×" + mySelectionRangeHeight.ToString());
                }

                return designRigorName;
            }
            catch (Exception ex)
            {
                // The inner message already holds the frame dimensions, so the caller can tell
                // which size was rejected.
                throw new Exception("获取打印区域的图纸大小出错：" + ex.ToString());
            }
        }

        /// <summary>
        /// 获取打印窗口区域Extents2d
        /// </summary>
        /// <param name="myPlotRange">打印范围</param>
        /// <returns></returns>
        private static Extents2d GetPlotWindowExtents2d(Document doc, PlotWindowInfo myPlotWindowInfo)
        {
            try
            {
                //点的UCS转换DCS
                Point3d plotWindow_LeftBottomPoint3d = AcadCoordinateTransform.UCStoDCS(doc, myPlotWindowInfo.LeftBottomPoint3d);
                Point3d plotWindow_RightTopPoint3d = AcadCoordinateTransform.UCStoDCS(doc, myPlotWindowInfo.RightTopPoint3d);
                
                //获取Extents2d
                // A rotated or mirrored frame gives its corners in another order, so the window is
                // built from their smaller and larger coordinates.
                Extents2d plotWindowExtent2d = new Extents2d(Math.Min(plotWindow_LeftBottomPoint3d.X, plotWindow_RightTopPoint3d.X), Math.Min(plotWindow_LeftBottomPoint3d.Y, plotWindow_RightTopPoint3d.Y),
                    Math.Max(plotWindow_LeftBottomPoint3d.X, plotWindow_RightTopPoint3d.X), Math.Max(plotWindow_LeftBottomPoint3d.Y, plotWindow_RightTopPoint3d.Y));
                // Both minimums come first and both maximums second, as the Extents2d constructor
                // expects.
                return plotWindowExtent2d;
            }
            catch (Exception ex)
            {
                throw new Exception("UCS转换成DCS转换出错：" + ex.ToString());
            }
        }

        #endregion
    }
}
