/*
 * Models a tree of super-element nodes, each holding a type, an index and a 4x4 transform whose
 * inverse is computed on demand and cached. AddChild links nodes in both directions, and Traverse
 * yields a node and all its descendants breadth-first. SaveHierarchy walks that order twice. The
 * first pass numbers every node and writes an HSUPTRAN card for each non-root transform. The
 * second writes one HIERARCH card per node that refers to those numbers, with the cards placed
 * between IDENT and IEND. GetUniqueChildSuperElements collects the distinct types found anywhere
 * in the tree, the root's own type included.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using OBBEBEX.One.Geometry;
using GALDALOR.Sesam.Commons.IO;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    public class SuperElementHierarchyNode
    {
        /// <summary>
        /// Holds the cached inverse; the Transform setter clears it so it is rebuilt from the
        /// current matrix.
        /// </summary>
        private Matrix3D inverseTransform;
        private Matrix3D transform;

        public SuperElementHierarchyNode(int ihref, int seltyp, int indsel)
        {
            this.IsGelmnt2HierarchyNode = false;
            this.Children = new Collection<SuperElementHierarchyNode>();
            this.HierarchyReferenceNumber = ihref;
            this.SuperElementType = seltyp;
            this.SuperElementIndex = indsel;
            this.Transform = Matrix3D.Identity;
        }

        /// <summary>
        /// Leaves HierarchyReferenceNumber and SuperElementIndex at zero.
        /// </summary>
        public SuperElementHierarchyNode(int seltyp)
        {
            this.IsGelmnt2HierarchyNode = true;
            this.Children = new Collection<SuperElementHierarchyNode>();
            this.SuperElementType = seltyp;
            this.Transform = Matrix3D.Identity;
        }

        public Collection<SuperElementHierarchyNode> Children { get; private set; }

        public int HierarchyReferenceNumber { get; private set; }

        public Matrix3D InverseTransform
        {
            // Inverts on first read and caches the result; if Transform is null the result is null
            // and nothing is cached.
            get { return this.inverseTransform ?? (this.inverseTransform = this.Transform?.Inverse()); }
        }

        public SuperElementHierarchyNode Parent { get; private set; }

        public int SuperElementIndex { get; private set; }

        public int SuperElementType { get; private set; }

        public Matrix3D Transform
        {
            get { return this.transform; }
            set
            {
                // Cleared before assigning so the next InverseTransform read recomputes from the
                // new matrix.
                this.inverseTransform = null;
                this.transform = value;
            }
        }

        public bool IsGelmnt2HierarchyNode { get; private set; }

        public void AddChild(SuperElementHierarchyNode child)
        {
            // SaveHierarchy reads this back-link to write each node's parent number.
            child.Parent = this;
            this.Children.Add(child);
        }

        public IEnumerable<int> GetUniqueChildSuperElements()
        {
            // The returned set's order is not tree order.
            var hashset = new HashSet<int>();
            RecursiveAddUniqueSuperElements(this, hashset);
            return hashset;
        }

        public void SaveHierarchy(Stream stream)
        {
            using (var writer = new SifWriter(stream))
            {
                // Taken once so both passes use the same breadth-first order; HIERARCH references
                // rely on the numbers assigned in the first pass.
                var all = this.Traverse().ToList();

                writer.WriteCard("IDENT", 2, this.SuperElementType, 3);

                int transform_count = 0;
                int node_count = 0;

                var hierarchy_map = new Dictionary<SuperElementHierarchyNode, int>();
                var node_map = new Dictionary<SuperElementHierarchyNode, int>();
                var node_per_type = new Dictionary<int, int>();

                foreach (var node in all)
                {
                    var transform = node.Transform;
                    // Node numbers are 1-based in traversal order: the root is 1 and its first
                    // child is 2.
                    node_count++;
                    node_map[node] = node_count;

                    // The root is numbered but gets no HSUPTRAN card, so transform numbers run one
                    // behind: node 2 gets transform 1.
                    if (node == this) continue; // skip root node

                    transform_count++;
                    hierarchy_map[node] = transform_count;
                    writer.WriteCard(
                        "HSUPTRAN",
                        18,
                        transform_count,
                        transform.M11, transform.M12, transform.M13, transform.M14,
                        transform.M21, transform.M22, transform.M23, transform.M24,
                        transform.M31, transform.M32, transform.M33, transform.M34,
                        transform.OffsetX, transform.OffsetY, transform.OffsetZ, transform.M44);
                }

                foreach (var node in all)
                {
                    int node_index = node_map[node];
                    int seltyp = node.SuperElementType;
                    // 2 marks a node with children, 1 a leaf.
                    int ioflag = node.Children.Count > 0 ? 2 : 1;
                    // Parent numbers come from node_map, which holds only this root and its
                    // descendants; a root without a parent writes 0.
                    int pari = node.Parent != null ? node_map[node.Parent] : 0;
                    int ichild_child_links = node.Children.Count;
                    // The index is recounted per type in traversal order rather than taken from
                    // SuperElementIndex: the first two nodes of type 5 get 1 and 2.
                    node_per_type.TryGetValue(seltyp, out var indsel);
                    indsel++;
                    node_per_type[seltyp] = indsel;
                    int htra;
                    // The root is absent from hierarchy_map, so its htra stays 0.
                    hierarchy_map.TryGetValue(node, out htra);

                    // The first value counts the fields of the record, itself included: eight
                    // fixed values plus one per child link.
                    var references = new List<double>
                    {
                        8 + ichild_child_links,
                        node_index,
                        seltyp,
                        indsel,
                        ioflag,
                        htra,
                        pari,
                        ichild_child_links
                    };

                    foreach (var child in node.Children)
                    {
                        // Each child is referenced by its node number from the first pass.
                        references.Add(node_map[child]);
                    }

                    writer.WriteCard("HIERARCH", references);
                }

                writer.WriteCard("IEND", 0);
            }
        }

        public override string ToString()
        {
            return this.SuperElementType.ToString(CultureInfo.InvariantCulture);
        }

        public IEnumerable<SuperElementHierarchyNode> Traverse()
        {
            // The root comes first, then each level in turn, keeping the order of each Children
            // collection.
            yield return this;

            var q = new Queue<SuperElementHierarchyNode>(this.Children);
            while (q.Count > 0)
            {
                var child = q.Dequeue();
                yield return child;
                foreach (var c in child.Children)
                {
                    q.Enqueue(c);
                }
            }
        }

        /// <summary>
        /// Depth-first recursion, one call per node, with the stack as deep as the tree.
        /// </summary>
        private static void RecursiveAddUniqueSuperElements(SuperElementHierarchyNode parent,
            HashSet<int> hashset)
        {
            if (!hashset.Contains(parent.SuperElementType))
            {
                hashset.Add(parent.SuperElementType);
            }

            foreach (var child in parent.Children)
            {
                RecursiveAddUniqueSuperElements(child, hashset);
            }
        }
    }
}
