/*
 * Plot model that can be moved from one plot view to another. When its explicit AttachPlotView is
 * handed a view other than the current one, it first calls the base class's private attach method
 * with null and then calls it with the new view.
 */
using System;
using System.Linq;
using System.Reflection;

using OxyPlot;

namespace VirtualControlPanel.CrossPlatform.Plots
{
    public class ViewResolvingPlotModel : PlotModel, IPlotModel
    {
        void IPlotModel.AttachPlotView(IPlotView plotView)
        {
            if (plotView != null &&
                PlotView != null &&
                !plotView.Equals(PlotView))
            {
                BaseAttachMethod.Invoke(this, new[] { default(IPlotView) });
            }

            BaseAttachMethod.Invoke(this, new[] { plotView });
        }

        private static readonly Type BaseType = typeof(ViewResolvingPlotModel).BaseType;
        /// <summary>
        /// Explicit interface implementations compile to private final methods whose names end in
        /// the member name, which is how this lookup finds the base AttachPlotView.
        /// </summary>
        private static readonly MethodInfo BaseAttachMethod = BaseType.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                                                                      .Where(methodInfo => methodInfo.IsFinal && methodInfo.IsPrivate)
                                                                      .Where(methodInfo => methodInfo.Name.EndsWith("AttachPlotView"))
                                                                      .FirstOrDefault();

    }
}
