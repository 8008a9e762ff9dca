// Stand-in for a chart package (XCharts.Runtime) that no registry here serves: a line chart that
// keeps its components, series and data points. It draws nothing.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace XCharts.Runtime
{
    public enum SymbolType { None, Circle }

    public class MainComponent
    {
        public bool show = true;
    }

    public class Title : MainComponent { }
    public class Tooltip : MainComponent { }
    public class Legend : MainComponent { }

    public class Axis : MainComponent
    {
        public enum AxisType { Value }
        public AxisType type;
        public double ceilRate;
        public int splitNumber;
        public bool boundaryGap;
    }

    public class XAxis : Axis { }
    public class YAxis : Axis { }

    public class SerieSymbol
    {
        public SymbolType type = SymbolType.Circle;
    }

    public class SerieData
    {
        public List<double> data = new List<double>();
    }

    public class Serie
    {
        public string serieName;
        public bool show = true;
        public SerieSymbol symbol = new SerieSymbol();
        public List<SerieData> data = new List<SerieData>();
        public int dataCount => data.Count;
    }

    public class Line : Serie { }

    public class LineChart : MonoBehaviour
    {
        readonly List<MainComponent> components = new List<MainComponent>();
        public List<Serie> series { get; } = new List<Serie>();

        /// <summary>Starts the chart empty: no components, no series.</summary>
        public void Init(bool defaultChart)
        {
            components.Clear();
            series.Clear();
        }

        public T EnsureChartComponent<T>() where T : MainComponent, new()
        {
            var component = components.OfType<T>().FirstOrDefault();
            if (component == null)
            {
                component = new T();
                components.Add(component);
            }
            return component;
        }

        public T AddSerie<T>(string serieName, bool show, bool addToHead) where T : Serie, new()
        {
            var serie = new T { serieName = serieName, show = show };
            series.Insert(addToHead ? 0 : series.Count, serie);
            return serie;
        }

        Serie Find(string serieName) => series.FirstOrDefault(s => s.serieName == serieName);

        /// <summary>Adds the point (x, y) to the named serie; an unknown name adds nothing.</summary>
        public void AddData(string serieName, double x, double y)
        {
            Find(serieName)?.data.Add(new SerieData { data = { x, y } });
        }

        public void SetSerieActive(string serieName, bool active)
        {
            var serie = Find(serieName);
            if (serie != null) serie.show = active;
        }

        /// <summary>Drops every serie.</summary>
        public void RemoveData() => series.Clear();

        /// <summary>Removes the named serie's point at index, when it has one.</summary>
        public void RemoveData_M(string serieName, int index)
        {
            var serie = Find(serieName);
            if (serie != null && index >= 0 && index < serie.dataCount) serie.data.RemoveAt(index);
        }

        /// <summary>Empties every serie.</summary>
        public void ClearData() => series.ForEach(s => s.data.Clear());
    }
}
