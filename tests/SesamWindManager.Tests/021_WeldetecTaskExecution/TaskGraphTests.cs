/*
 * Tests a task library in which tasks are built into graphs of sequences, parallel runs, loops,
 * conditionals and while loops. A graph is run against an execution context. The context is handed
 * to every delegate and holds loop variables by name, as in c["item"]. The context also carries
 * abort, breakpoint and suspend controls and can be written to XML. Further tests cover the
 * progress aggregator and XmlPersist, which saves a task graph or nested collections to XML and
 * loads them back.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using Weldetec.TaskExecution;
using Xunit;
using WTask = Weldetec.TaskExecution.Task;

namespace SesamWindManager.Tests.WeldetecTaskExecution
{
    using Run = global::Weldetec.TaskExecution.Run;

    public class TaskGraphTests
    {
        [Fact]
        public void SequenceWithForEachConditionalAndWhile_RunsInBasicContext()
        {
            var log = new List<string>();
            var seq = WTask.RunInSequence("root");
            // Children of a sequence run in the order added, so log shows the loop items after
            // "first".
            seq.AddTask(new RunDelegate(c => log.Add("first")));
            seq.AddTask(new ForEach { InSequence = true, Var = "item", In = new[] { "a", "b" }, Do = new RunDelegate(c => log.Add((string)c["item"])) });
            // The condition is false, so only Else runs and "then" never reaches the log.
            seq.AddTask(new Conditional { Condition = c => false, Then = new RunDelegate(c => log.Add("then")), Else = new RunAction(() => log.Add("else"), false) });
            var n = 0;
            // The lambda captures n, so the While checks it before each pass and stops once three
            // passes have raised it to 3.
            seq.AddTask(new While { Condition = c => n < 3, Do = new RunDelegate(c => n++) });

            seq.Execute(new BasicTaskExecutionContext());

            Assert.Equal(new[] { "first", "a", "b", "else" }, log);
            Assert.Equal(3, n);
        }

        [Fact]
        public void ParallelRunAndForEach_RunEveryChildInParallelContext()
        {
            var done = new ConcurrentBag<string>();
            var run = WTask.Run("par");
            run.AddTask(new RunDelegate(c => done.Add("x")));
            run.AddTask(new ForEach { Var = "i", In = new[] { 1, 2, 3 }, Do = new RunDelegate(c => done.Add("i" + c["i"])) });

            run.Execute(new ParallelTaskExecutionContext());

            // The parallel order is not fixed, so the bag is sorted; ordinal order puts "i1" to
            // "i3" before "x".
            Assert.Equal(new[] { "i1", "i2", "i3", "x" }, done.OrderBy(s => s));
        }

        [Fact]
        public void ParallelForEachInBasicContext_GivesEveryRunItsOwnItem()
        {
            var seen = new ConcurrentBag<int>();
            // Each body sleeps 50 ms so runs overlap. Getting every item exactly once shows that
            // no run saw another run's loop variable.
            var loop = new ForEach { InSequence = false, Var = "i", In = new[] { 1, 2, 3, 4 }, Do = new RunDelegate(c => { System.Threading.Thread.Sleep(50); seen.Add((int)c["i"]); }) };

            loop.Execute(new BasicTaskExecutionContext());

            Assert.Equal(new[] { 1, 2, 3, 4 }, seen.OrderBy(i => i));
        }

        [Fact]
        public void AbortedContext_StopsTheGraph_AndBreakpointsAreKept()
        {
            var ran = false;
            var context = new BasicTaskExecutionContext();
            var seq = WTask.RunInSequence("root");
            // The first child aborts through the context. The exception then stops the sequence
            // before the second child runs.
            seq.AddTask(new RunDelegate(c => ((ITaskExecutionControl)c).AbortTaskExecution()));
            seq.AddTask(new RunDelegate(c => ran = true));
            Assert.Throws<AbortedTaskExecutionException>(() => seq.Execute(context));
            Assert.False(ran);

            var other = new BasicTaskExecutionContext();
            other.AddBreakpoint("t1", TaskBreakpoints.Begin);
            Assert.True(other.BreakpointIsSet("t1", TaskBreakpoints.Begin));
            other.RemoveBreakpoint("t1", TaskBreakpoints.Begin);
            Assert.False(other.BreakpointIsSet("t1", TaskBreakpoints.Begin));

            other.SuspendTaskExecution();
            var waiter = System.Threading.Tasks.Task.Run(() => other.WaitIfJobIsSuspended());
            // While suspended, the wait must still be blocking after 100 ms. ResumeTaskExecution
            // releases it within 5 s.
            Assert.False(waiter.Wait(100));
            other.ResumeTaskExecution();
            Assert.True(waiter.Wait(5000));
        }

        [Fact]
        public void ContextXml_ReadsBackValuesButCreatesNoOtherType()
        {
            var context = new BasicTaskExecutionContext();
            context["n"] = 3;
            context["s"] = "wave";
            // A Version value is stored next to an int and a string to show what the XML form
            // refuses.
            context["v"] = new System.Version();
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(BasicTaskExecutionContext));
            var sw = new StringWriter();
            serializer.Serialize(sw, context);

            var loaded = (BasicTaskExecutionContext)serializer.Deserialize(new StringReader(sw.ToString()));

            Assert.Equal(3, loaded["n"]);
            Assert.Equal("wave", loaded["s"]);
            // The int and string come back with their types, but the Version is not recreated and
            // its variable is missing.
            Assert.False(loaded.HasVariable("v"));
        }

        [Fact]
        public void ProgressAggregator_KeepsProgressAndStatusPerItem()
        {
            var agg = new ProgressAggregator();
            agg.UpdateProgress("a", 0.5, "half");
            agg.UpdateStatus("b", "waiting");
            Assert.Equal(0.5, agg.GetProgress("a"));
            Assert.Equal("waiting", agg.GetStatus("b"));
            // A status update on "b" creates it with progress 0.0. It does not change
            // LastUpdatedItem or ProgressMessage, which still come from "a".
            Assert.Equal(0.0, agg.GetProgress("b"));
            Assert.Equal("a", agg.LastUpdatedItem);
            Assert.Equal("half", agg.ProgressMessage);
        }

        [Fact]
        public void XmlPersist_SavesAndLoadsATaskGraph()
        {
            var seq = WTask.RunInSequence("root");
            seq.AddTask(new ForEach { Name = "loop", Var = "v", In = new[] { 1, 2 } });
            var sw = new StringWriter();
            // The writer is disposed so its output is flushed into sw before it is read.
            using (var w = XmlWriter.Create(sw))
            {
                XmlPersist.SaveObject(w, seq, new XmlPersistenceContext());
            }

            var nav = new XPathDocument(new StringReader(sw.ToString())).CreateNavigator();
            // The navigator starts at the document root; this moves it to the saved element that
            // LoadObject reads.
            nav.MoveToFirstChild();
            var loaded = XmlPersist.LoadObject<Run>(nav);

            Assert.Equal("root", loaded.Name);
            Assert.True(loaded.InSequence);
            // The ForEach was saved without a Do and still loads as the single child, with its
            // name and variable.
            var loop = Assert.IsType<ForEach>(loaded.Items.Single());
            Assert.Equal("loop", loop.Name);
            Assert.Equal("v", loop.Var);
        }

        [Fact]
        public void XmlPersist_LoadsNestedAndPrefixedCollections()
        {
            var sw = new StringWriter();
            using (var w = XmlWriter.Create(sw))
            {
                XmlPersist.SaveObject(w, new object[] { 1, new object[] { 2.5, "x" } }, new XmlPersistenceContext());
            }
            var nav = new XPathDocument(new StringReader(sw.ToString())).CreateNavigator();
            nav.MoveToFirstChild();
            var loaded = ((IEnumerable<object>)XmlPersist.LoadObject<object>(nav)).ToList();
            // The int and the double keep their types, and the inner array comes back as its own
            // collection.
            Assert.Equal(1, loaded[0]);
            Assert.Equal(new object[] { 2.5, "x" }, (IEnumerable<object>)loaded[1]);

            // Elements under the "al" prefix, mapped to the library's clr-namespace, are read by
            // their type names int and string.
            var prefixed = "<al:Collection xmlns:al=\"clr-namespace:Weldetec.TaskExecution\"><al:int>7</al:int><al:string>s</al:string></al:Collection>";
            nav = new XPathDocument(new StringReader(prefixed)).CreateNavigator();
            nav.MoveToFirstChild();
            Assert.Equal(new object[] { 7, "s" }, (IEnumerable<object>)XmlPersist.LoadObject<object>(nav));
        }
    }
}
