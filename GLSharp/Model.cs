/*
 * Forms a tree of drawable models: adding a model to a Children collection makes the owner its
 * parent, ToModelList and GetDepth walk down and up that tree, and Clone copies a model with its
 * own Position and either copied or shared children. CallList keeps one display list per model,
 * made on first use.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

using OpenTK.Graphics.OpenGL;

namespace GLSharp
{
	/// <summary>
	/// 位置と子供モデルを持つ、描画できる3Dオブジェクトの基底クラス。
	/// </summary>
	[ComVisible(false)]
	public abstract class Model : ICloneable
	{
		/// <summary>
		/// 子供モデルのリスト。追加されたモデルの親はこのリストを持つモデルになる。
		/// </summary>
		public class ModelCollection : Collection<Model>
		{
			private readonly Model owner;

			internal ModelCollection(Model owner, IList<Model> list)
				: base(list)
			{
				this.owner = owner;
			}

			protected override void InsertItem(int index, Model item)
			{
				// Collection.Add and Insert both come here, so every inserted model gets the owner
				// as its parent.
				item.parent = this.owner;
				base.InsertItem(index, item);
			}

			protected override void SetItem(int index, Model item)
			{
				item.parent = this.owner;
				base.SetItem(index, item);
			}
		}

		// Public property -----
		public string Name { get; set; }

		/// <summary>
		/// グループ用の空のモデル（自身はデータを持たない）かどうか。
		/// </summary>
		public bool Carrier { get; set; }

		public bool Visible { get; set; } = true;

		public bool Lighting { get; set; }

		public bool DisplayListEnabled { get; set; }

		public Position Position { get; set; } = new Position();

		public Model Parent
		{
			get { return this.parent; }
		}

		public ModelCollection Children
		{
			get { return this.children; }
		}

		public abstract bool Selectable { get; }

		public abstract AABB AABB { get; }

		// Protected member -----
		/// <summary>
		/// 読み込み中の階層の深さ。
		/// </summary>
		protected int depth;

		// Private member -----
		private Model parent;
		private ModelCollection children;
		private DisplayList displayList;

		// Constructer -----
		protected Model()
		{
			this.children = new ModelCollection(this, new List<Model>());
		}

		// Public method -----
		public abstract void Draw(IRenderingParams renderingParams);

		public abstract void Draw2D(IRenderingParams renderingParams);

		/// <summary>
		/// Drawの内容をディスプレイ・リストとして描画します。リストは最初の呼び出しで作成します。
		/// </summary>
		public virtual void CallList()
		{
			if (this.displayList == null)
				this.displayList = new DisplayList(this, new EmptyRenderingParams(), ListMode.Compile);
			this.displayList.CallList();
		}

		/// <summary>
		/// 自身と子孫のモデルを、親が子より先になる順に列挙します。
		/// </summary>
		public List<Model> ToModelList()
		{
			List<Model> list = new List<Model>();
			list.Add(this);
			for (int i = 0; i < this.children.Count; i++)
				list.AddRange(this.children[i].ToModelList());
			return list;
		}

		/// <summary>
		/// 親をたどった階層の深さ（親がなければ0）を返します。
		/// </summary>
		public int GetDepth()
		{
			int d = 0;
			// Counts ancestors: a child of a child of a root gives 2.
			for (Model m = this.parent; m != null; m = m.parent)
				d++;
			return d;
		}

		/// <summary>
		/// 子供モデルも含めて複製します。
		/// </summary>
		public virtual object Clone()
		{
			return CloneModel(true);
		}

		/// <summary>
		/// モデルを複製します。子供を複製しない場合、複製は元と同じ子供モデルを参照します。
		/// </summary>
		/// <param name="cloneChildren">子オブジェクトも複製するか否かを指定する値。</param>
		public virtual Model Clone(bool cloneChildren)
		{
			return CloneModel(cloneChildren);
		}

		private Model CloneModel(bool cloneChildren)
		{
			// MemberwiseClone also copies the Position, children and display list references, so
			// each is replaced below.
			Model model = (Model)MemberwiseClone();
			model.Position = (Position)this.Position.Clone();
			// With no parent the copy is a root until it is added to some Children.
			model.parent = null;
			// Cleared so the copy builds its own display list on its first CallList.
			model.displayList = null;
			// 子供を複製しない場合は、子供の親を変えずに同じ子供を並べる
			model.children = new ModelCollection(model, new List<Model>(this.children));
			if (cloneChildren)
			{
				// Assigning through the indexer goes to SetItem, which makes the copy the parent
				// of each cloned child.
				for (int i = 0; i < this.children.Count; i++)
					model.children[i] = this.children[i].Clone(true);
			}
			return model;
		}
	}
}
