// Stand-in for XNA Framework 3.1: the placeholder Model a ContentManager loads. It has one bone
// (index 0, identity transform) and one mesh with one BasicEffect; drawing the mesh records
// `model NAME` (the asset name) on the device.

using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Xna.Framework.Graphics
{
    public sealed class ModelBone
    {
        private readonly int index;

        internal ModelBone(int index)
        {
            this.index = index;
        }

        public int Index { get { return index; } }

        /// <summary>
        /// Always the identity and read-only in this stub. In XNA this property can be set and
        /// holds the bone's transform relative to its parent.
        /// </summary>
        public Matrix Transform { get { return Matrix.Identity; } }
    }

    public sealed class ModelBoneCollection : ReadOnlyCollection<ModelBone>
    {
        internal ModelBoneCollection(IList<ModelBone> bones) : base(bones)
        {
        }
    }

    public sealed class ModelEffectCollection : ReadOnlyCollection<Effect>
    {
        internal ModelEffectCollection(IList<Effect> effects) : base(effects)
        {
        }
    }

    public sealed class ModelMesh
    {
        private readonly Model model;
        private readonly ModelBone parentBone;
        private readonly ModelEffectCollection effects;

        internal ModelMesh(Model model, ModelBone parentBone, Effect effect)
        {
            this.model = model;
            this.parentBone = parentBone;
            effects = new ModelEffectCollection(new Effect[] { effect });
        }

        public ModelBone ParentBone { get { return parentBone; } }

        public ModelEffectCollection Effects { get { return effects; } }

        public void Draw()
        {
            if (model.Device != null)
            {
                model.Device.Record("model " + model.Name);
            }
        }
    }

    public sealed class ModelMeshCollection : ReadOnlyCollection<ModelMesh>
    {
        internal ModelMeshCollection(IList<ModelMesh> meshes) : base(meshes)
        {
        }
    }

    public sealed class Model
    {
        internal readonly string Name;
        internal readonly GraphicsDevice Device;
        private readonly ModelBoneCollection bones;
        private readonly ModelMeshCollection meshes;

        internal Model(string name, GraphicsDevice device)
        {
            Name = name;
            Device = device;
            ModelBone root = new ModelBone(0);
            bones = new ModelBoneCollection(new ModelBone[] { root });
            meshes = new ModelMeshCollection(new ModelMesh[] { new ModelMesh(this, root, new BasicEffect(device, null)) });
        }

        public ModelBoneCollection Bones { get { return bones; } }

        public ModelMeshCollection Meshes { get { return meshes; } }

        /// <summary>
        /// The one bone is the root, so its absolute transform is its own.
        /// </summary>
        public void CopyAbsoluteBoneTransformsTo(Matrix[] destinationBoneTransforms)
        {
            // There is no argument check here. A null array gives NullReferenceException and an
            // empty one IndexOutOfRangeException, where XNA throws ArgumentNullException or
            // ArgumentOutOfRangeException.
            foreach (ModelBone bone in bones)
            {
                destinationBoneTransforms[bone.Index] = bone.Transform;
            }
        }
    }
}
