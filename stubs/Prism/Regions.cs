/*
 * Stand-in for Prism's regions (Prism is not served here): an ItemsControl that carries a region
 * name and a region manager shows the views registered for that region, whether the views are
 * registered before or after the control gets its name. Views are created through the service
 * locator, so their dependencies come from the container.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.ServiceLocation;

namespace Prism.Regions
{
    public interface IRegion
    {
        string Name { get; }

        IEnumerable<object> Views { get; }
    }

    public interface IRegionManager
    {
        IRegion this[string regionName] { get; }

        IRegionManager RegisterViewWithRegion(string regionName, Type viewType);
    }

    public class Region : IRegion
    {
        private readonly List<object> m_views = new List<object>();

        public Region(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public IEnumerable<object> Views
        {
            get { return m_views; }
        }

        internal ItemsControl Target { get; set; }

        internal void Add(object view)
        {
            m_views.Add(view);
            if (Target != null)
            {
                Target.Items.Add(view);
            }
        }

        internal void Attach(ItemsControl target)
        {
            Target = target;
            foreach (object view in m_views)
            {
                target.Items.Add(view);
            }
        }
    }

    public class RegionManager : IRegionManager
    {
        public static readonly DependencyProperty RegionNameProperty = DependencyProperty.RegisterAttached(
            "RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(OnRegionTargetChanged));

        public static readonly DependencyProperty RegionManagerProperty = DependencyProperty.RegisterAttached(
            "RegionManager", typeof(IRegionManager), typeof(RegionManager), new PropertyMetadata(OnRegionTargetChanged));

        private readonly Dictionary<string, Region> m_regions = new Dictionary<string, Region>();

        /// <summary>
        /// An unknown name creates an empty region here, whereas Prism's region collection throws
        /// KeyNotFoundException when asked for a region it does not hold.
        /// </summary>
        public IRegion this[string regionName]
        {
            get { return GetRegion(regionName); }
        }

        public static void SetRegionName(DependencyObject target, string regionName)
        {
            target.SetValue(RegionNameProperty, regionName);
        }

        public static void SetRegionManager(DependencyObject target, IRegionManager regionManager)
        {
            target.SetValue(RegionManagerProperty, regionManager);
        }

        /// <summary>
        /// The view is resolved from the service locator at once, whether or not a control has
        /// claimed the region, whereas Prism registers a factory and creates the view only when a
        /// region of that name exists.
        /// </summary>
        public IRegionManager RegisterViewWithRegion(string regionName, Type viewType)
        {
            GetRegion(regionName).Add(ServiceLocator.Current.GetInstance(viewType));
            return this;
        }

        private Region GetRegion(string regionName)
        {
            Region region;
            if (!m_regions.TryGetValue(regionName, out region))
            {
                region = new Region(regionName);
                m_regions.Add(regionName, region);
            }
            return region;
        }

        private static void OnRegionTargetChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            string regionName = (string)target.GetValue(RegionNameProperty);
            RegionManager regionManager = target.GetValue(RegionManagerProperty) as RegionManager;
            ItemsControl itemsControl = target as ItemsControl;
            if (regionName != null && regionManager != null && itemsControl != null)
            {
                regionManager.GetRegion(regionName).Attach(itemsControl);
            }
        }
    }
}
