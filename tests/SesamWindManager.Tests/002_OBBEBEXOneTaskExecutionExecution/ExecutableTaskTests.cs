/*
 * Exercises the task execution model in process: typed composite trees with loops, conditions,
 * adapters and builders, exception wrapping, abort and suspend on a scope, capability matching,
 * license checks, XML persistence of task containers and rebuilding of the type lookup. The small
 * classes at the top are fixtures: a data object, two builders, a licensed task, a license service
 * that refuses every key and a task with one extra property. Tests that touch static state, such
 * as the license service or TypeLookup, restore or reinitialise it. The class joins the
 * TaskProcessor collection, so xUnit does not run it alongside other tests in that collection.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using OBBEBEX.One.TaskExecution.ExecutionModel;
using OBBEBEX.One.TaskExecution.ExecutionModel.Core;
using Xunit;

namespace SesamWindManager.Tests.TaskExecutionExecution
{
    /// <summary>
    /// Data object that the typed tasks read and write. Value starts at 0 and Items at 1, 2, 3, and
    /// the worked numbers of the tree test depend on both.
    /// </summary>
    public class Counter
    {
        public int Value;
        public List<int> Items = new List<int> { 1, 2, 3 };
    }

    /// <summary>
    /// The built task squares Value. In the tree test it runs last and turns 7 into 49.
    /// </summary>
    public class SquareBuilder : ExecutableTaskBuilder<Counter>
    {
        protected override IExecutableTask<Counter> BuildTask(Counter data) => new ExecuteActionTask<Counter>(c => c.Value *= c.Value);
    }

    /// <summary>
    /// Runs counts executions of the built action. Two Execute calls giving 2 shows that the
    /// builder builds and runs a task on each call.
    /// </summary>
    public class CountingBuilder : ExecutableTaskBuilder
    {
        public int Runs;
        protected override IExecutableTask BuildTask(object data) => new ExecuteActionTask(() => Runs++);
    }

    /// <summary>
    /// The attribute names the license key the task needs. LicensedTask adds nothing else, so a
    /// failed Execute comes from the license check alone.
    /// </summary>
    [RequiredLicense("SesamWind")]
    public class LicensedTask : ExecuteActionTask
    {
        public LicensedTask(Action a) : base(a) { }
    }

    /// <summary>
    /// Fails every checkout and puts the key in the message. This lets the test see the service's
    /// own exception reach the caller unwrapped, not as TaskException.
    /// </summary>
    public class RefusingLicenseService : ITaskLicenseService
    {
        public void CheckOutLicense(string licenseKey) => throw new UnauthorizedAccessException("refused " + licenseKey);
        public void CheckInLicense(string licenseKey) { }
    }

    /// <summary>
    /// Minimal concrete task whose Tag property shows that an extra public property survives the
    /// XML round trip along with Name.
    /// </summary>
    public class NamedTask : ExecutableTaskBase
    {
        public string Tag { get; set; }
        protected override void ExecuteTask(IScope scope, object context) { }
    }

    [Collection("TaskProcessor")]
    public class ExecutableTaskTests
    {
        /// <summary>
        /// Traces one Counter through four subtasks. Foreach adds 1, 2 and 3 to the bag, and
        /// Finally sets Value to their sum, 6. The condition 6 &gt; 5 takes Then, giving 7. The
        /// adapter hands Items to a task that appends 4. The builder squares 7 to 49. Only events
        /// raised by root itself are recorded, and they must begin with TaskStarted and end with
        /// TaskCompleted.
        /// </summary>
        [Fact]
        public void TypedTaskTree_RunsForeachConditionalAdapterAndBuilder()
        {
            var sum = new ConcurrentBag<int>();
            // Sequential order is needed because each step reads what the step before it wrote.
            var root = new CompositeExecutableTask { RunSequentially = true };
            root.AddSubTask(new Foreach<Counter, int> { In = c => c.Items, Do = new ExecuteActionTask<int>(i => sum.Add(i)), Finally = (c, items) => c.Value = items.Sum() });
            root.AddSubTask(new ConditionalTask<Counter> { If = c => c.Value > 5, Then = new ExecuteActionTask<Counter>(c => c.Value += 1), Else = new ExecuteActionTask<Counter>(c => c.Value = -1) });
            root.AddSubTask(new DataAdapterTask<Counter, List<int>> { InputConverter = c => c.Items, SubTask = new ExecuteActionTask<List<int>>(l => l.Add(4)) });
            root.AddSubTask(new SquareBuilder());
            var events = new List<TaskProgressEventType>();
            root.NotifyProgress((t, c, e, p, m, a) => { if (t == root) events.Add(e); }, true);

            var data = new Counter();
            root.Execute(data);

            // Sorted, so the check does not depend on the order in which Foreach visits the items.
            Assert.Equal(new[] { 1, 2, 3 }, sum.OrderBy(i => i));
            Assert.Equal(49, data.Value);
            Assert.Equal(new[] { 1, 2, 3, 4 }, data.Items);
            Assert.Equal(TaskProgressEventType.TaskStarted, events.First());
            Assert.Equal(TaskProgressEventType.TaskCompleted, events.Last());
        }

        [Fact]
        public void UntypedBuilder_RunsTheTaskItBuilds()
        {
            var builder = new CountingBuilder();
            builder.Execute(new object());
            builder.Execute(new object());
            Assert.Equal(2, builder.Runs);
        }

        /// <summary>
        /// A plain exception from the action surfaces as TaskException, with the original as its
        /// inner exception. A scope aborted before Execute makes the task throw
        /// ExecutableTaskAbortException without running its action. A suspended scope blocks
        /// CheckIfSuspendOrAbort on another thread: 100 ms passing without a return shows it waits,
        /// and Resume must free it within 5 s.
        /// </summary>
        [Fact]
        public void FailingSubTask_IsWrappedInTaskException_AndAbortedScopeStops()
        {
            var task = new ExecuteActionTask(() => throw new InvalidOperationException("boom"));
            var ex = Assert.Throws<TaskException>(() => task.Execute(new object()));
            Assert.Equal("boom", ex.InnerException.Message);

            var ran = false;
            var data = new object();
            var scope = new Scope(data);
            scope.Abort();
            Assert.Throws<ExecutableTaskAbortException>(() => new ExecuteActionTask(() => ran = true).Execute(scope, data));
            Assert.False(ran);

            var suspended = new Scope(data);
            suspended.Suspend();
            var waiter = System.Threading.Tasks.Task.Run(() => suspended.CheckIfSuspendOrAbort());
            Assert.False(waiter.Wait(100));
            suspended.Resume();
            Assert.True(waiter.Wait(5000));
        }

        /// <summary>
        /// The requirement matches a capability by name regardless of case, so 'sestra' fits
        /// 'SESTRA'. A composite offered no capabilities fails because one of its subtasks carries
        /// a requirement.
        /// </summary>
        [Fact]
        public void CapabilityRequirements_MatchByName()
        {
            var task = new ExecuteActionTask { RequiredCapability = new NamedCapabilityRequirement { RequiredCapabilityName = "sestra" } };
            Assert.True(task.MatchCapabilitiesWithRequirements(new[] { new Capability("SESTRA") }));
            Assert.False(task.MatchCapabilitiesWithRequirements(new[] { new Capability("wajac") }));
            Assert.False(new CompositeExecutableTask(new ExecuteActionTask(), task).MatchCapabilitiesWithRequirements(new ITaskProcessingCapability[0]));
        }

        [Fact]
        public void LicensedTask_DoesNotRunWithoutALicence()
        {
            var ran = false;
            var task = new LicensedTask(() => ran = true);
            // TaskLicenseService is static and shared by all tasks. The previous value is saved
            // here and put back in finally, even when an assertion fails.
            var previous = ExecutableTaskBase.TaskLicenseService;
            try
            {
                // With no service set, a licensed task fails with InvalidOperationException before
                // its action runs.
                ExecutableTaskBase.TaskLicenseService = null;
                Assert.Throws<InvalidOperationException>(() => task.Execute(new object()));
                ExecutableTaskBase.TaskLicenseService = new RefusingLicenseService();
                Assert.Throws<UnauthorizedAccessException>(() => task.Execute(new object()));
            }
            finally
            {
                ExecutableTaskBase.TaskLicenseService = previous;
            }
            Assert.False(ran);
        }

        /// <summary>
        /// Registering this test assembly lets TypeLookup resolve NamedTask by name when ReadXml
        /// rebuilds the task. WriteXml writes only the container's content, so the test wraps it in
        /// its own Container element. MoveToContent then puts the reader on that element before
        /// ReadXml.
        /// </summary>
        [Fact]
        public void ExecutableTaskContainer_WritesAndReadsTasksAsXml()
        {
            var provider = new RegisteredAssemblyProvider();
            provider.RegisterAssembly(typeof(NamedTask).Assembly);
            TypeLookup.Initialize(provider);
            var container = new ExecutableTaskContainer();
            container.Tasks.Add(new NamedTask { Name = "n1", Tag = "wave" });
            var sw = new StringWriter();
            using (var w = XmlWriter.Create(sw))
            {
                w.WriteStartElement("Container");
                container.WriteXml(w);
                w.WriteEndElement();
            }

            var loaded = new ExecutableTaskContainer();
            using (var r = XmlReader.Create(new StringReader(sw.ToString())))
            {
                r.MoveToContent();
                loaded.ReadXml(r);
            }
            var t = Assert.IsType<NamedTask>(loaded.Tasks.Single());
            Assert.Equal("n1", t.Name);
            Assert.Equal("wave", t.Tag);
        }

        [Fact]
        public void TypeLookup_RebuildsAfterAChangeReportedWhileTheAssembliesAreRead()
        {
            TypeLookup.Initialize(new ChangingAssemblyProvider());
            Assert.Equal(typeof(NamedTask), TypeLookup.GetType(typeof(NamedTask).FullName));
        }

        /// <summary>
        /// GetAssemblies returns a snapshot taken before it adds the test assembly and reports the
        /// change, so the first read lacks NamedTask. The lookup finds it only if Initialize reacts
        /// to the change by reading the assemblies again. The Count check makes the change happen
        /// once, so a second read returns both assemblies.
        /// </summary>
        class ChangingAssemblyProvider : AssemblyProvider
        {
            private readonly List<Assembly> assemblies = new List<Assembly> { typeof(TypeLookup).Assembly };

            public override IEnumerable<Assembly> GetAssemblies()
            {
                var read = assemblies.ToArray();
                if (assemblies.Count == 1)
                {
                    assemblies.Add(typeof(NamedTask).Assembly);
                    OnAssembliesChanged(this, null);
                }
                return read;
            }
        }

        /// <summary>
        /// Minimal capability with a fixed name and version 1.0. The tests vary only Name.
        /// </summary>
        class Capability : ITaskProcessingCapability
        {
            public Capability(string name) { Name = name; }
            public string Name { get; }
            public Version SupportedVersion => new Version(1, 0);
        }
    }
}
