namespace GALDALOR.Sesam.Commons.ElementModel
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using OBBEBEX.One.Geometry;
    using GALDALOR.Sesam.Commons.IO;
    using SifReader = IO.SifReader;

    /// <summary>
    /// A class containing all the specifics of a (possibly composite) super element
    /// </summary>
    public class SuperElementModel
    {
        /// <summary>
        /// Constructor with metadata
        /// </summary>
        /// <param name="seltyp">The type of the superelement to load</param>
        public SuperElementModel(int seltyp)
            : this()
        {
            // Reference number 1 and repetition 1 for the root; the parameterless constructor
            // leaves Root null until loading sets it.
            Root = new SuperElementHierarchyNode(1, seltyp, 1);
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        protected SuperElementModel()
        {
            // Every constructor path goes through here, so SuperElements is never null, even
            // before loading.
            SuperElements = new Dictionary<int, SuperElement>();
        }

        /// <summary>
        /// Arguments used for event handler which allows for overriding the location where
        /// a superelement is loaded from
        /// </summary>
        public class ElementLoadingEventArgs : EventArgs
        {
            /// <summary>
            /// The file name to load the superelement from.
            /// </summary>
            public string Path { get; set; }

            /// <summary>
            /// The superelement type to load the model from
            /// </summary>
            public int SuperElementType { get; set; }
        }

        /// <summary>
        /// Additional options used to load a <see cref="SuperElementModel" />
        /// </summary>
        public class LoadingOptions : SuperElementLoadingOptions
        {
            /// <summary>
            /// Allows for providing events when an element is loaded
            /// </summary>
            public EventHandler<ElementLoadingEventArgs> ElementLoading { get; set; }
        }

        /// <summary>
        /// The hierarchy root of the superelement model
        /// </summary>
        public SuperElementHierarchyNode Root { get; private set; }

        /// <summary>
        /// A list of the superelements in the model indexed by the super element type number
        /// </summary>
        public Dictionary<int, SuperElement> SuperElements { get; private set; }

        /// <summary>
        /// A list of the sets corresponding to global centroid definition macros in the element
        /// </summary>
        public IEnumerable<Set> Sets => SuperElements.Values.SelectMany(x => x.Sets);

        /// <summary>
        /// The superelement which is on top of the hierarchy tree
        /// </summary>
        public SuperElement TopLevelSuperElement { get; private set; }

        /// <summary>
        /// All materials in the model
        /// </summary>
        public IEnumerable<Material> Materials => SuperElements.Values.SelectMany(se => se.Materials);

        /// <summary>
        /// All thicknesses in the model
        /// </summary>
        public IEnumerable<Thickness> Thicknesses => SuperElements.Values.SelectMany(se => se.Thicknesses);

        /// <summary>
        /// Factory method to create an empty superelement by number. The offset and repetition
        /// of the root node are set to 0.
        /// </summary>
        /// <param name="superElementNumber">Superelement to create.</param>
        /// <returns>The new superelement model.</returns>
        public static SuperElementModel Create(int superElementNumber)
        {
            // The model's Root, TopLevelSuperElement and dictionary entry all refer to this one
            // instance, so later edits through any of them stay consistent.
            SuperElement superElement = new SuperElement(superElementNumber, 1);
            // The root node built by the base constructor is replaced at once by the super
            // element's own hierarchy root.
            return new SuperElementModel(superElementNumber)
            {
                Root = superElement.HierarchyRoot,
                TopLevelSuperElement = superElement,
                SuperElements = { { superElement.SuperElementTypeNumber, superElement } }
            };
        }

        /// <summary>
        /// Loads a superelement model from a super element provider
        /// </summary>
        /// <param name="provider">THe provider of super elements</param>
        /// <param name="progressChanged">Invoked when progress changes</param>
        /// <param name="elementLoading">Invoked when an element is loaded</param>
        /// <param name="errorHandler">Invoked when an error occurs in the sif file</param>
        /// <param name="throwExceptionOnError">Whether an exception should be thrown when an error occurs</param>
        /// <returns>The model</returns>
        public static SuperElementModel Load(
            ISuperElementProvider provider,
            EventHandler<SifReader.ReadProgressEventArgs> progressChanged = null,
            EventHandler<ElementLoadingEventArgs> elementLoading = null,
            EventHandler<ErrorArgs> errorHandler = null,
            bool throwExceptionOnError = false)
        {
            SuperElementModel result = new SuperElementModel();
            LoadingOptions options = new LoadingOptions
            {
                ProgressChanged = progressChanged,
                ElementLoading = elementLoading,
                ErrorHandler = errorHandler,
                ThrowExceptionOnError = throwExceptionOnError,
            };
            // Load populates an empty model; Root and TopLevelSuperElement stay null if the
            // provider throws.
            result.LoadInternal(provider, options);
            return result;
        }

        /// <summary>
        /// Super element loading method that can be used to specify additional options, such as
        /// progress reporting and error handling
        /// </summary>
        /// <param name="provider">The super element provider</param>
        /// <param name="options">Additional options for loading the model</param>
        /// <returns>The model in question</returns>
        public static SuperElementModel Load(ISuperElementProvider provider, LoadingOptions options)
        {
            var model = new SuperElementModel();
            model.LoadInternal(provider, options);
            return model;
        }

        /// <summary>
        /// Adds the elements of a super element to the model. This can e.g. be used for
        /// combining multiple super elements into the same model.  This definition will
        /// keep the material and thickness numbers of its superelements as they are.
        /// </summary>
        /// <param name="model">The model containing the super element</param>
        /// <param name="transformation">Transformation to apply before merging the super elements, e.g. for translation of axes</param>
        public void AddModel(SuperElementModel model, Matrix3D transformation)
        {
            // Only the children of the incoming top-level hierarchy are grafted; the incoming root
            // node itself is replaced by a new node carrying the transformation.
            var superElement = model.TopLevelSuperElement;
            foreach (var se in model.SuperElements.Values)
            {
                // The top level must sit above every merged super element, e.g. merging levels 1
                // and 3 into a level-2 top raises it to 4. This requires TopLevelSuperElement to
                // be set, so the target model must already be loaded or created.
                TopLevelSuperElement.SuperElementLevel =
                    Math.Max(se.SuperElementLevel + 1, TopLevelSuperElement.SuperElementLevel);
                // The same instance may be added twice, such as when a model is merged again, but
                // a different instance under an existing type number is rejected, since lookups
                // are by number.
                if (!SuperElements.ContainsKey(se.SuperElementTypeNumber))
                {
                    SuperElements.Add(se.SuperElementTypeNumber, se);
                }
                else if (!ReferenceEquals(SuperElements[se.SuperElementTypeNumber], se))
                {
                    // Super elements handled before the duplicate stay added, so a failed merge
                    // leaves the model partly changed.
                    throw new ArgumentException(
                        string.Format(
                            "Duplicate super element model with super element # {0}", se.SuperElementTypeNumber),
                        nameof(model));
                }
            }

            // The reference number is the child count plus 2, so the first merge gets 2 and keeps
            // clear of the root's 1, e.g. with 3 existing children the new node is 5.
            var root = new SuperElementHierarchyNode(
                Root.Children.Count + 2, superElement.SuperElementTypeNumber, 1)
            {
                Transform = transformation
            };
            foreach (var node in superElement.HierarchyRoot.Children)
            {
                root.AddChild(node);
            }

            Root.AddChild(root);
        }

        /// <summary>
        /// Calculates and returns the bounds containing the entire super element
        /// (i.e. its X and Y, but not Z scope), regarding all current transforms
        /// </summary>
        /// <returns>The bounding box of the model</returns>
        public Rect3D GetBoundingBox()
        {
            Rect3D bounds = Rect3D.Empty;
            // Stored hierarchy matrices map global to local, so each one is inverted to bring
            // local bounds into global coordinates.
            TraverseSuperElements((shn, se, m) =>
                {
                    var seBounds = se.GetBoundingBox();
                    if (!seBounds.IsEmpty)
                    {
                        var transform = m.Inverse();
                        // Only the two corners are transformed, so under rotation the result can
                        // be smaller than the true rotated box.
                        Rect3D.Union(ref bounds, transform.Transform(seBounds.P1));
                        Rect3D.Union(ref bounds, transform.Transform(seBounds.P2));
                    }
                });

            return bounds;
        }

        /// <summary>
        /// Gets the name of a load case with a certain load case number
        /// </summary>
        /// <param name="lc">The load case number</param>
        /// <returns>Load case name in question</returns>
        public string GetLoadCaseName(int lc)
        {
            // The first super element holding the number wins; names in later ones are ignored.
            // Returns null when no super element defines the case.
            foreach (var s in SuperElements.Values)
            {
                var loadCase = s.LoadCases.FirstOrDefault(c => c.LoadCaseNumber == lc);
                if (loadCase != null)
                {
                    return loadCase.Name;
                }
            }

            return null;
        }

        /// <summary>
        /// List of load case numbers present throughout the model, in no particular order
        /// </summary>
        /// <returns>Load case numbers</returns>
        public HashSet<int> GetLoadCases()
        {
            var lcs = new HashSet<int>();
            foreach (var se in SuperElements.Values)
            {
                lcs.UnionWith(se.LoadCases.Select(lc => lc.LoadCaseNumber));
            }

            return lcs;
        }

        /// <summary>
        /// Calculates the full mass matrix of the model, optionally following a certain cross-section only
        /// </summary>
        /// <param name="crossSection">Optional cross-section to follow</param>
        /// <param name="progressAction">Action to invoke for progress reporting</param>
        /// <returns>The mass matrix</returns>
        public MassMatrix GetMassMatrix(Plane? crossSection = null, Action<double> progressAction = null)
        {
            MassMatrix result = new MassMatrix();
            if (progressAction != null)
            {
                // Counts hierarchy occurrences, not dictionary entries, because a super element
                // repeated in the hierarchy is visited once per node.
                int numberOfSuperElements = CountSuperElements();
                int count = 0;
                TraverseSuperElements((shn, se, transform) =>
                {
                    // Reported progress is (completed + fraction of current) / total, e.g. 2 done
                    // and 0.5 through the third of 4 gives 0.625. The division is in double only
                    // if p is double, which the Action<double> signature ensures.
                    result.Add(se.GetMassMatrix(crossSection, transform, null, p => progressAction((count + p) / numberOfSuperElements)));
                    Interlocked.Increment(ref count);
                });
            }
            else
            {
                // Each occurrence adds its own mass, so a repeated super element counts once per
                // placement.
                TraverseSuperElements(
                    (shn, se, transform) =>
                        result.Add(se.GetMassMatrix(crossSection, transform)));
            }

            return result;
        }

        /// <summary>
        /// Returns true if a dummy hydro pressure is found for any superelement
        /// </summary>
        public bool HasDummyHydroPressure()
        {
            // Check dummy hydro pressure
            return GetLoadCases().Any(
                i => SuperElements.Values.Any(
                    superElement => superElement.HasDummyHydroPressure(i)));
        }

        /// <summary>
        /// Traverses all elements in the model and performs the specified action on each element and its
        /// respective transform
        /// </summary>
        /// <param name="action">Action to apply on every element</param>
        public void TraverseElements(Action<Element, Matrix3D> action)
        {
            TraverseSuperElements(
                (shn, sel, m) =>
                    {
                        foreach (var e in sel.Elements)
                        {
                            action(e, m);
                        }
                    });
        }

        /// <summary>
        /// Traverses all elements in the model and performs the specified action on each element and its
        /// respective transform. Only the elements of the specified type is included.
        /// </summary>
        /// <param name="action">Action to apply on every element</param>
        public void TraverseElements<T>(Action<T, Matrix3D> action)
            where T : Element
        {
            // Elements not assignable to T are skipped silently.
            TraverseElements(
                (e, m) =>
                    {
                        if (e is T t)
                        {
                            action(t, m);
                        }
                    });
        }

        /// <summary>
        /// Traverses all elements in the model and performs the specified action on each element and its
        /// respective transform
        /// </summary>
        /// <param name="action">Action to apply on every element</param>
        public void TraverseSuperElements(Action<SuperElementHierarchyNode, SuperElement, Matrix3D> action)
        {
            TraverseSuperElements(Root, action, Matrix3D.Identity);
        }

        /// <summary>
        /// Traverses all elements in the model and performs the specified action on each element and its
        /// respective transform. If symmetry options are given, symmetric images of all elements are
        /// processed as well.
        /// </summary>
        /// <param name="symmetryYz">True to make the model symmetric about the YZ-plane</param>
        /// <param name="symmetryXz">True to make the model symmetric about the XZ-plane</param>
        /// <param name="translation">Translation to be applied to all nodes</param>
        /// <param name="action">Action to apply on every element</param>
        public void TraverseSuperElements(
            bool symmetryYz, bool symmetryXz, Vector3D translation,
            Action<SuperElementHierarchyNode, SuperElement, Matrix3D> action)
        {
            // The identity is always first, so the original image is always processed; each
            // enabled symmetry adds one more image, giving up to four.
            var transforms = new List<Matrix3D> { Matrix3D.Identity };
            if (symmetryXz)
            {
                transforms.Add(Matrix3D.Scaling(1, -1, 1));
            }

            if (symmetryYz)
            {
                transforms.Add(Matrix3D.Scaling(-1, 1, 1));
            }

            // With both planes enabled, the double mirror covers the fourth quadrant.
            if (symmetryXz && symmetryYz)
            {
                transforms.Add(Matrix3D.Scaling(-1, -1, 1));
            }

            // An undefined translation means no shift, not an error.
            var translationTransform = !Vector3D.IsUndefined(translation)
                ? Matrix3D.Translation(translation)
                : Matrix3D.Identity;

            TraverseSuperElements(
                (shn, sel, m) =>
                {
                    // Transformations are stored backwards
                    var x = m.Inverse();
                    foreach (var symTf in transforms)
                    {
                        // First transform back from the hierarchy location to local,
                        // then mirror to make the symmetric image, and finally translate if needed
                        var n = x * symTf * translationTransform;
                        action(shn, sel, n);
                    }
                });
        }

        /// <summary>
        /// Returns the triangulation of the model
        /// </summary>
        /// <param name="loadCase">The load case to consider</param>
        /// <returns>The triangulation</returns>
        public TriangulatedModel Triangulate(int loadCase = 1)
        {
            // Triangulation happens eagerly in the constructor, so this can be costly for large
            // models.
            return new TriangulatedModel(this, loadCase);
        }

        /// <summary>
        /// Scales the element model in local coordinates.
        /// </summary>
        /// <param name="lengthScaleFactor">Length scale factor.</param>
        /// <param name="densityScaleFactor">Density scale factor.</param>
        public void Scale(double lengthScaleFactor, double densityScaleFactor)
        {
            // Each super element is scaled once, however many times it appears in the hierarchy.
            foreach (var se in SuperElements.Values)
            {
                se.Scale(lengthScaleFactor, densityScaleFactor);
            }
        }

        /// <summary>
        /// Used for progress scaling in GetMassMatrix, so it counts visits made by the traversal.
        /// </summary>
        private int CountSuperElements()
        {
            int n = 0;
            TraverseSuperElements(
                (s, e, t) =>
                {
                    n++;
                });
            return n;
        }

        private void LoadInternal(ISuperElementProvider provider, LoadingOptions options)
        {
            // The top level loads first so its hierarchy can name the children to fetch.
            int seltyp = provider.TopLevelSuperElementNumber;
            Stream stream = null;

            if (options.ElementLoading != null)
            {
                var loadingArgs = new ElementLoadingEventArgs
                {
                    SuperElementType = seltyp,
                    Path = provider.GetLocation(seltyp)
                };
                // The handler may change the event arguments: a changed path is opened as a
                // file, otherwise the provider opens the type the handler leaves.
                options.ElementLoading?.Invoke(this, loadingArgs);
                stream = loadingArgs.Path != provider.GetLocation(seltyp) ? File.OpenRead(loadingArgs.Path) : provider.OpenElement(loadingArgs.SuperElementType);
            }

            var superElement = SuperElement.Load(stream ?? provider.OpenElement(seltyp), options);
            SuperElements.Add(superElement.SuperElementTypeNumber, superElement);
            TopLevelSuperElement = superElement;
            Root = superElement.HierarchyRoot;

            // Only direct unique children of the top hierarchy are loaded; types 0 or below are
            // not super elements to fetch.
            var childSeltypes = superElement.HierarchyRoot.GetUniqueChildSuperElements();
            foreach (int superElementType in childSeltypes)
            {
                // The dictionary guard prevents loading a type twice when it is also the top-level
                // one.
                if (superElementType > 0 && !SuperElements.ContainsKey(superElementType))
                {
                    stream = null;
                    if (options.ElementLoading != null)
                    {
                        var loadingArgs = new ElementLoadingEventArgs
                        {
                            SuperElementType = superElementType,
                            Path = provider.GetLocation(superElementType)
                        };
                        options.ElementLoading?.Invoke(this, loadingArgs);
                        stream = loadingArgs.Path != provider.GetLocation(superElementType) ? File.OpenRead(loadingArgs.Path) : provider.OpenElement(loadingArgs.SuperElementType);
                    }

                    var se = SuperElement.Load(stream ?? provider.OpenElement(superElementType), options);
                    SuperElements.Add(superElementType, se);
                }
            }
        }

        /// <summary>
        /// Depth-first, parent before children; each node's transform is multiplied onto the
        /// accumulated parent matrix.
        /// </summary>
        private void TraverseSuperElements(
            SuperElementHierarchyNode parent,
            Action<SuperElementHierarchyNode, SuperElement, Matrix3D> action,
            Matrix3D matrix)
        {
            matrix *= parent.Transform;

            // Nodes whose type has no loaded super element are not passed to the action, but their
            // children are still visited.
            if (SuperElements.TryGetValue(parent.SuperElementType, out var se))
            {
                action(parent, se, matrix);
            }

            if (parent.Children.Count <= 0)
            {
                return;
            }

            foreach (var child in parent.Children)
            {
                TraverseSuperElements(child, action, matrix);
            }
        }

        /// <summary>
        /// Returns translated positions of all nodes in all superelements
        /// </summary>
        /// <returns>List of points of all nodes</returns>
        public List<Point3D> GetAllPoints()
        {
            var allPoints = new List<Point3D>();
            TraverseSuperElements((node, se, matrix) =>
            {
                // The accumulated matrix is inverted to give global node positions.
                matrix = matrix.Inverse();
                var points = se.Nodes.Select(n => matrix.Transform(n.Position));
                allPoints.AddRange(points);
            });

            return allPoints;
        }

        /// <summary>
        /// Retrieves the superelement and accumulated transform as a result of a hierarchy
        /// traversal from the one top-level
        /// </summary>
        /// <param name="assemblyIndex">Hierarchy reference number of the node part of the hierarchy in question</param>
        /// <returns>Tuple with superelement hierarchy node, actual superelement and transform</returns>
        public (SuperElementHierarchyNode node, SuperElement superelement, Matrix3D transform) GetSuperElementAndTransform(int assemblyIndex)
        {
            // If no node matches, all three defaults are returned: null, null and the identity.
            SuperElementHierarchyNode node = null;
            SuperElement superElement = null;
            Matrix3D transform = Matrix3D.Identity;

            // The whole tree is walked and the last match wins when reference numbers repeat.
            TraverseSuperElements((shn, se, m) =>
            {
                if (shn.HierarchyReferenceNumber != assemblyIndex)
                {
                    return;
                }

                superElement = se;
                transform = m.Inverse();
                node = shn;
            });
            return (node, superElement, transform);
        }
    }
}
