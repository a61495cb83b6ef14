// Stands in for Grasshopper.Kernel (Grasshopper's component model: parameters, data access, documents, solutions).
// A plain host: parameters keep the values given to them, a solution runs each expired component's SolveInstance once.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GH_IO.Serialization;
using Rhino.Display;
using Rhino.Geometry;

namespace Grasshopper.Kernel
{
    public enum GH_ParamAccess { item, list, tree }

    public interface IGH_Param
    {
        string Name { get; }
        IList<IGH_Param> Sources { get; }
        /// <summary>The values this parameter holds for the next solution.</summary>
        IList<object> VolatileData { get; }
    }

    public abstract class GH_DocumentObject
    {
        public string Name { get; set; }
        internal GH_Document Document { get; set; }
        /// <summary>True while the object waits for the next solution.</summary>
        public bool Expired { get; internal set; } = true;

        public GH_Document OnPingDocument() => Document;

        /// <summary>Marks the object for the next solution; with recompute the document is asked to run one.</summary>
        public virtual void ExpireSolution(bool recompute)
        {
            // Only this object is marked, and recompute just sets a flag; Grasshopper also expires
            // the objects downstream and starts the solution itself.
            Expired = true;
            if (recompute && Document != null) Document.SolutionRequested = true;
        }

        public virtual void RemovedFromDocument(GH_Document document) { }

        public static ToolStripSeparator Menu_AppendSeparator(ToolStrip menu)
        {
            var sep = new ToolStripSeparator();
            menu.Items.Add(sep);
            return sep;
        }
    }

    public class GH_Param : GH_DocumentObject, IGH_Param
    {
        /// <summary>
        /// Nickname and description are not kept, unlike Grasshopper's parameters.
        /// </summary>
        public GH_Param(string name, string nickname, string description, GH_ParamAccess access)
        {
            Name = name; Access = access;
        }

        public GH_ParamAccess Access { get; }
        public IList<IGH_Param> Sources { get; } = new List<IGH_Param>();
        public IList<object> VolatileData { get; } = new List<object>();
    }

    public class GH_InputParamManager
    {
        private readonly List<IGH_Param> _input;
        internal GH_InputParamManager(List<IGH_Param> input) { _input = input; }

        public int AddBooleanParameter(string name, string nickname, string description, GH_ParamAccess access, bool defaultValue) => Add(name, nickname, description, access, defaultValue);
        public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access, double defaultValue) => Add(name, nickname, description, access, defaultValue);
        public int AddPlaneParameter(string name, string nickname, string description, GH_ParamAccess access, Plane defaultValue) => Add(name, nickname, description, access, defaultValue);
        public int AddMeshParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(name, nickname, description, access, null);

        private int Add(string name, string nickname, string description, GH_ParamAccess access, object defaultValue)
        {
            var p = new GH_Param(name, nickname, description, access);
            if (defaultValue != null) p.VolatileData.Add(defaultValue);
            _input.Add(p);
            return _input.Count - 1;
        }
    }

    public class GH_OutputParamManager
    {
        private readonly List<IGH_Param> _output;
        internal GH_OutputParamManager(List<IGH_Param> output) { _output = output; }

        public int AddMeshParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(name, nickname, description, access);
        public int AddCurveParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(name, nickname, description, access);

        private int Add(string name, string nickname, string description, GH_ParamAccess access)
        {
            _output.Add(new GH_Param(name, nickname, description, access));
            return _output.Count - 1;
        }
    }

    public class GH_ComponentParamServer
    {
        public List<IGH_Param> Input { get; } = new List<IGH_Param>();
        public List<IGH_Param> Output { get; } = new List<IGH_Param>();
    }

    public interface IGH_DataAccess
    {
        bool GetData<T>(int index, ref T destination);
        bool SetData(int paramIndex, object data);
        bool SetDataList(int paramIndex, System.Collections.IEnumerable data);
    }

    /// <summary>Reads a component's inputs (a connected source's value first) and fills its outputs.</summary>
    internal sealed class GH_DataAccess : IGH_DataAccess
    {
        private readonly GH_ComponentParamServer _params;
        internal GH_DataAccess(GH_ComponentParamServer p) { _params = p; }

        public bool GetData<T>(int index, ref T destination)
        {
            if (index < 0 || index >= _params.Input.Count) return false;
            var p = _params.Input[index];
            var source = p.Sources.LastOrDefault();
            var values = source != null ? source.VolatileData : p.VolatileData;
            if (values.Count == 0) return false;
            var v = values[0];
            if (v is T t) { destination = t; return true; }
            if (v is IConvertible && typeof(IConvertible).IsAssignableFrom(typeof(T)))
            {
                destination = (T)Convert.ChangeType(v, typeof(T));
                return true;
            }
            return false;
        }

        public bool SetData(int paramIndex, object data)
        {
            if (paramIndex < 0 || paramIndex >= _params.Output.Count) return false;
            var values = _params.Output[paramIndex].VolatileData;
            values.Clear();
            if (data != null) values.Add(data);
            return true;
        }

        public bool SetDataList(int paramIndex, System.Collections.IEnumerable data)
        {
            if (paramIndex < 0 || paramIndex >= _params.Output.Count) return false;
            var values = _params.Output[paramIndex].VolatileData;
            values.Clear();
            if (data != null) foreach (var item in data) values.Add(item);
            return true;
        }
    }

    public interface IGH_PreviewArgs
    {
        DisplayPipeline Display { get; }
    }

    public abstract class GH_Component : GH_DocumentObject
    {
        protected GH_Component(string name, string nickname, string description, string category, string subCategory)
        {
            // Nickname, description, category and subcategory are dropped here; Grasshopper keeps
            // them on the component.
            Name = name;
            RegisterInputParams(new GH_InputParamManager(Params.Input));
            RegisterOutputParams(new GH_OutputParamManager(Params.Output));
        }

        public GH_ComponentParamServer Params { get; } = new GH_ComponentParamServer();
        /// <summary>The text Grasshopper shows under the component.</summary>
        public string Message { get; set; }

        public abstract Guid ComponentGuid { get; }
        protected virtual Bitmap Icon => null;
        public virtual BoundingBox ClippingBox => BoundingBox.Empty;

        protected abstract void RegisterInputParams(GH_InputParamManager pManager);
        protected abstract void RegisterOutputParams(GH_OutputParamManager pManager);
        protected abstract void SolveInstance(IGH_DataAccess DA);

        /// <summary>Runs one solution of this component over its current inputs.</summary>
        public void ComputeData()
        {
            Expired = false;
            // SolveInstance runs once per solution here; Grasshopper runs it once per item when an
            // item-access input holds several values.
            SolveInstance(new GH_DataAccess(Params));
        }

        protected virtual void AppendAdditionalComponentMenuItems(ToolStripDropDown menu) { }

        public virtual void AppendAdditionalMenuItems(ToolStripDropDown menu) => AppendAdditionalComponentMenuItems(menu);

        /// <summary>
        /// Nothing is written or read here, where Grasshopper's base methods store the component's
        /// own state.
        /// </summary>
        public virtual bool Write(GH_IWriter writer) => true;
        public virtual bool Read(GH_IReader reader) => true;

        /// <summary>
        /// Draws nothing, where Grasshopper's component previews its output geometry.
        /// </summary>
        public virtual void DrawViewportMeshes(IGH_PreviewArgs args) { }
        public virtual void DrawViewportWires(IGH_PreviewArgs args) { }
    }

    public delegate void GH_ScheduleDelegate(GH_Document doc);

    public class GH_Document
    {
        private readonly List<GH_DocumentObject> _objects = new List<GH_DocumentObject>();
        private readonly List<GH_ScheduleDelegate> _scheduled = new List<GH_ScheduleDelegate>();

        /// <summary>True when an object asked for a new solution since the last one.</summary>
        public bool SolutionRequested { get; internal set; }

        public bool AddObject(GH_DocumentObject obj, bool update)
        {
            obj.Document = this;
            _objects.Add(obj);
            if (update) SolutionRequested = true;
            return true;
        }

        public void RemoveObject(GH_DocumentObject obj, bool update)
        {
            if (!_objects.Remove(obj)) return;
            obj.RemovedFromDocument(this);
            obj.Document = null;
        }

        /// <summary>Asks for a solution after the given delay; the callback runs just before it.</summary>
        public void ScheduleSolution(int delay, GH_ScheduleDelegate callback)
        {
            // The delay is ignored and no solution starts; the caller must run NewSolution, unlike
            // Grasshopper, which solves after the delay.
            if (callback != null) _scheduled.Add(callback);
            SolutionRequested = true;
        }

        /// <summary>Runs the scheduled callbacks, then solves every expired component once.</summary>
        public void NewSolution(bool expireAllObjects)
        {
            SolutionRequested = false;
            var callbacks = _scheduled.ToArray();
            _scheduled.Clear();
            foreach (var cb in callbacks) cb(this);
            foreach (var c in _objects.OfType<GH_Component>().ToArray())
                if (expireAllObjects || c.Expired) c.ComputeData();
        }
    }

    public abstract class GH_AssemblyInfo
    {
        public virtual string Name => null;
        public virtual Bitmap Icon => null;
        public virtual string Description => null;
        public virtual Guid Id => Guid.Empty;
        public virtual string AuthorName => null;
        public virtual string AuthorContact => null;
    }
}
