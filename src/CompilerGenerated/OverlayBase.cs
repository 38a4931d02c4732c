/*
 * Builds and animates a vertical stack of overlay menu cells in three groups: scrollable body
 * cells, header cells pinned at the top and footer cells pinned at the bottom. make creates cells
 * from prefabs, add/header/footer attach them, and each attach re-runs layout, which either stacks
 * cells normally or, after StartHighlight, centres one cell and pushes the rest out of view. Show
 * and Hide run staggered entry and exit tweens; Hide destroys every cell once the last exit tween
 * ends, then calls the caller's callback. Dragging a cell sets scroll directly, and Update applies
 * inertia, edge spring-back and culling. Close only notifies closeRequestedHandler, while Closed
 * runs the registered callbacks and then closeHandler.
 */
using UnityEngine;
using System;
using System.Text;
using Boo.Lang;
using CompilerGenerated;

[Serializable]
public class OverlayBase : MenuMonoBehaviour
{
	/// <summary>
	/// Pixel size of one cellHeight unit; every cellHeight is multiplied by it, and because it is
	/// static, changing it affects every overlay.
	/// </summary>
	[NonSerialized] protected static float CELL_HEIGHT = 128f;

	// Event
	public CloseEventHandler closeRequestedHandler;
	public CloseEventHandler closeHandler;
	
	/// <summary>
	/// Setting this only stores the value; cells move at the next layout call.
	/// </summary>
	public float scrollAmount {
		get {
			return scroll;
		}
		set {
			scroll = value;
		}
	}
	// Instance variable
	protected List<OverlayCell> cells = new List<OverlayCell>();
	protected List<OverlayCell> header_cells = new List<OverlayCell>();
	protected List<OverlayCell> footer_cells = new List<OverlayCell>();
	protected bool is_highlighted = false;
	protected OverlayCell highlighted_cell = null;
	protected GameObject indicator = null;
	protected bool use_scroll = false;
	protected float scroll;
	/// <summary>
	/// The two scroll extents are written only by layout_normally while use_scroll is true, so they
	/// keep their last values otherwise.
	/// </summary>
	protected float scroll_contents_h;
	protected float scroll_visible_h;
	protected bool scrolling = false;
	protected float scroll_start;
	protected float scroll_prev_delta;
	protected float scroll_velocity;
	protected List<VoidCallback> close_callbacks = null;

	public virtual void Initialize(){}
	public virtual void Prepare(){}
	
	// Make cell
	public T make<T>() where T: OverlayCell
	{
		// Walks from T up its base classes, loading the first prefab named after a type, so a
		// subclass with no prefab of its own reuses its parent's prefab. Reaching a null base type
		// means nothing matched, and the method throws.
		Type type = typeof(T) as Type;
		GameObject prefab = null;
		while (prefab == null) {
			if (type == null)
				throw new Exception(new StringBuilder("Prefab for cell '").Append((((typeof(T)) as Type)).Name).Append("' not found").ToString());
			prefab = Resources.Load("menu/prefab/" + type.Name) as GameObject;
			type = type.BaseType;
		}
		GameObject go = GameObject.Instantiate(prefab) as GameObject;
		// The prefab found may belong to a base class, so T is added when the instance lacks it.
		T cell = go.GetComponent<T>();
		if (cell == null) {
			cell = go.AddComponent<T>();
		}
		if (cell == null)
			throw new Exception(new StringBuilder("Component of cell '(").Append(typeof(T)).Append(")' couldn't be added!").ToString());
		return cell;
	}
	
	public OverlayTextCell make_text(string t)
	{
		return make<OverlayTextCell>().Text(t);
	}

	public OverlayLabelCell make_label(string t)
	{
		return make<OverlayLabelCell>().LabelText(t);
	}
	
	public OverlayButtonCell make_button()
	{
		return make<OverlayButtonCell>();
	}

	public OverlayButtonCell make_positive()
	{
		// Each builder returns the button so styling can be chained; make_cancel sets the same
		// sound name make_negative already set.
		return make_button().SE("menu_done");
	}

	public OverlayButtonCell make_negative()
	{
		return make_button().Color(0xd4d4d4).LabelColor(0x333333).SE("menu_cansel");
	}

	public OverlayButtonCell make_ok()
	{
		return make_positive().LabelText(I18NModule._("OK"));
	}

	public OverlayButtonCell make_cancel()
	{
		return make_negative().LabelText(I18NModule._("Cancel")).SE("menu_cansel");
	}

	public OverlayButtonCell make_close()
	{
		// The click handler is wrapped by CallbackAdapterFactory to match the
		// EventDelegate.Callback type the button expects.
		return make_button().LabelText(I18NModule._("Close")).Color(0x333333).LabelColor(0xeeeeee).SE("menu_cansel").ClickHandler(CallbackAdapterFactory.Adapt(new VoidCallback(close_cell_click_handler)));
	}
	
	public void close_cell_click_handler() {
		Close();
	}

	// Add cell
	public void add(OverlayCell cell)
	{
		// Base depths keep the groups in separate ranges: body cells get 1000, 1001, and so on,
		// footer cells 2000 onward, header cells 3000 onward.
		add_cell(cell, 1000, cells);
	}

	public void header(OverlayCell cell)
	{
		add_cell(cell, 3000, header_cells);
	}

	public void footer(OverlayCell cell)
	{
		add_cell(cell, 2000, footer_cells);
	}

	public void add_cell(OverlayCell cell, int base_depth, List<OverlayCell> list)
	{
		// Hooking both handlers on every cell means a drag on any cell, including headers and
		// footers, scrolls the body.
		cell.dragHandler = cell_drag_handler;
		cell.pressHandler = cell_press_handler;
		GameObject go = cell.gameObject;
		go.transform.parent = transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		// Depth comes from the index within the group, so it must be set before the cell is
		// appended.
		AdjustDepth(go, base_depth + list.Count);
		list.Add(cell);
		layout(false);
	}
	
	// Clear cell
	public void clear()
	{
		// The lists are replaced rather than emptied, so a destroy callback from an earlier Hide
		// still holds the old lists and destroys only the old cells.
		cells = new List<OverlayCell>();
		header_cells = new List<OverlayCell>();
		footer_cells = new List<OverlayCell>();
		is_highlighted = false;
		highlighted_cell = null;
	}

	// Layout
	public void layout(bool animated)
	{
		if (is_highlighted) {
			layout_highlighted(animated);
		} else {
			layout_normally(animated);
		}
	}

	public void layout_normally(bool animated)
	{
		float prev_y;
		float height_of_cells_ = real_height_of_cells(cells);
		float header_height_ = real_height_of_cells(header_cells);
		float footer_height_ = real_height_of_cells(footer_cells);
		// 1136 is the full visible span and 568 its half. Example with CELL_HEIGHT 128, two body
		// cells of height 1, one header and one footer: visible is 1136 - 256 = 880, so no scroll.
		float visible_height = 1136 - (header_height_ + footer_height_);
		use_scroll = height_of_cells_ > visible_height;
		// Centres the body between header and footer. With a 256-pixel header and no footer,
		// offset is -128, shifting the body down by half the header.
		float offset = footer_height_/2 - header_height_/2;
		
		// When scrolling, the body's top sits at the top of the free area plus scroll, so a larger
		// scroll moves the content up.
		prev_y = use_scroll ? visible_height/2 + scroll : height_of_cells_/2;
		layout_cells_normally(offset + prev_y, cells, animated);
		layout_cells_normally(568, header_cells, animated);
		// In the example, the header centre lands at 568 - 64 = 504 and the footer centre at -440
		// - 64 = -504.
		layout_cells_normally(-568 + footer_height_, footer_cells, animated);
		
		if (use_scroll) {
			scroll_contents_h = height_of_cells_;
			scroll_visible_h = visible_height;
		}
	}

	public float height_of_cells(List<OverlayCell> cells)
	{
		float height_of_cells_ = 0;
		foreach(OverlayCell cell in cells) {
			height_of_cells_ += cell.cellHeight;
		}
		return height_of_cells_;
	}
	
	public float real_height_of_cells(List<OverlayCell> cells)
	{
		return height_of_cells(cells) * CELL_HEIGHT;
	}

	public void layout_cells_normally(float offset, List<OverlayCell> cells, bool animated)
	{
		float prev_y = 0;
		foreach (OverlayCell cell in cells) {
			float height = cell.cellHeight;
			// Each cell is centred half its own height below the running top edge. With offset 128
			// and two cells of height 1, the centres are 64 and -64.
			Animate(EaseOutCubic(TweenY(cell.gameObject, 0.3f, offset - (prev_y + height /2) * CELL_HEIGHT)), animated);
			prev_y += height;
		}
	}

	public void layout_highlighted(bool animated)
	{
		// If the highlighted cell is not a body cell, idx is -1, and every body cell goes to the
		// lower stack.
		int idx = cells.IndexOf(highlighted_cell);
		float prev_y;
		if (idx > 0) {
			// A start of 9 units puts the nearest neighbour's centre at 9.5 × 128 = 1216, beyond
			// 568, so only the highlighted cell at y 0 stays in view.
			prev_y = 9;
			for (int i = idx - 1; i >= 0; i--) {
				OverlayCell cell = cells[i];
				float height = cell.cellHeight;
				Animate(EaseOutCubic(TweenY(cells[i].gameObject, 0.3f, (prev_y + height /2) * CELL_HEIGHT)), animated);
				prev_y += height;
			}
		}
		Animate(EaseOutCubic(TweenY(highlighted_cell.gameObject, 0.3f, 0)), animated);
		if (idx < cells.Count-1) {
			prev_y = -9;
			for (int i2 = idx + 1; i2 < cells.Count; i2++) {
				OverlayCell cell = cells[i2];
				float height = cell.cellHeight;
				Animate(EaseOutCubic(TweenY(cells[i2].gameObject, 0.3f, (prev_y + height/2) * CELL_HEIGHT)), animated);
				prev_y -= height;
			}
		}
		prev_y = 9;
		// Headers and footers are likewise pushed more than 9 units past their edges.
		foreach (OverlayCell cell in header_cells) {
			float height = cell.cellHeight;
			Animate(EaseOutCubic(TweenY(cell.gameObject, 0.3f, 568 + (prev_y + height/2) * CELL_HEIGHT)), animated);
			prev_y -= height;
		}
		prev_y = -9;
		foreach (OverlayCell cell in footer_cells) {
			float height = cell.cellHeight;
			Animate(EaseOutCubic(TweenY(cell.gameObject, 0.3f, -568 + (prev_y + height/2)*CELL_HEIGHT)), animated);
			prev_y += height;
		}
	}
	
	public void activate_cells()
	{
		set_cells_touch_enabled(true);
	}

	public void deactivate_cells()
	{
		set_cells_touch_enabled(false);
	}
	
	public void set_cells_touch_enabled(bool enabled)
	{
		// Header cells are not toggled here, so their buttons keep their touch state.
		set_cells_touch_enabled(cells, enabled);
		set_cells_touch_enabled(footer_cells, enabled);
	}

	public void set_cells_touch_enabled(List<OverlayCell> list, bool enabled)
	{
		Button button;
		foreach (OverlayCell cell in list) {
			button = AsButton(cell.gameObject);
			if (button != null) {
				button.touchEnabled = enabled;
			}
		}
	}

	public void show_indicator(bool animated)
	{
		// The field is overwritten without touching any indicator already stored.
		indicator = GameObject.Instantiate(Resources.Load("menu/prefab/Indicator")) as GameObject;
		indicator.transform.parent = transform;
		indicator.transform.localPosition = Vector3.zero;
		// Places the indicator half a unit below the cell's bottom edge. For height 1: -(0.5 +
		// 0.5) × 128 = -128, while the cell's bottom edge is at -64.
		float y = -(highlighted_cell.cellHeight/2 + 0.5f) * CELL_HEIGHT;
		Vector3 v = indicator.transform.localPosition;
		v.y = y;
		indicator.transform.localPosition = v;
		indicator.transform.localScale = Vector3.one;
		// The colour is set without animation; the alpha then fades from 0 to 1 over one second
		// after a one-second delay. StartHighlight sets is_highlighted first, so the cell's colour
		// is used.
		Animate(TweenC(indicator, 1f, is_highlighted ? color_of(highlighted_cell) : RGB(0xffffff)), false);
		Animate(Delay(FromA(TweenA(indicator, 1, 1), 0), 1), animated);
	}
	
	public void hide_indicator(bool animated)
	{
		// The field is cleared at once and the lambda keeps the local reference, so the fade-out
		// still destroys this object even if a new indicator is shown.
		GameObject ind = indicator;
		indicator = null;
		AnimateAndThen(EaseOutSine(Delay(TweenA(ind, 0.25f, 0), 0)), animated, () => Destroy(ind));
	}

	public Color color_of(OverlayCell cell)
	{
		OverlayLabeledCell cell_ = cell as OverlayLabeledCell;
		// Labeled cells supply a packed colour value; any other cell must carry a UIWidget.
		return cell_ == null ? cell.gameObject.GetComponent<UIWidget>().color : RGB(cell_.color);
	}
	
	// Visibility
	public void Show(bool animated)
	{
		int i = cells.Count;
		List<OverlayCell> visibles = new List<OverlayCell>();
		for (int j = 0; j < ((int) i); j++) {
			OverlayCell cell = cells[j];
			float height = cell.cellHeight;
			GameObject go = cell.gameObject;
			float y = go.transform.localPosition.y;
			float top = y + CELL_HEIGHT * height /2;
			float bottom = y - CELL_HEIGHT * height /2;
			// A cell counts as on screen unless it lies entirely above 568 or entirely below -568.
			// Only these cells get entry tweens.
			if (!(-568 > top) && !(bottom > 568)) {
				visibles.Add(cell);
			}
		}
		i = visibles.Count;
		for (int j = 0; j < ((int) i); j++) {
			OverlayCell cell = visibles[j];
			GameObject go = cell.gameObject;
			float y = go.transform.localPosition.y;
			// A random angle of 15 to 36 with a random sign.
			float randomAngle = UnityEngine.Random.Range(15.0f, 36.0f) * (UnityEngine.Random.Range(0.0f, 1.0f) >= 0.5f ? 1 : -1);
			Animate(Delay(EaseOutCubic(FromY(TweenY(go, 0.3f, y), y - 1136)), 0.05f * j), animated);
			Animate(Delay(EaseOutBack(FromR(TweenR(go, 0.4f, 0), randomAngle)), 0.05f * j), animated);
		}
		for (int j = 0; j < header_cells.Count; j++) {
			// Headers enter in reverse order from 1136 above, with delays continuing after the i
			// visible body cells.
			GameObject go = header_cells[header_cells.Count-1-j].gameObject;
			float y = go.transform.localPosition.y;
			float randomAngle = UnityEngine.Random.Range(15.0f, 36.0f) * (UnityEngine.Random.Range(0.0f, 1.0f) >= 0.5f ? 1 : -1);
			Animate(Delay(EaseOutCubic(FromY(TweenY(go, 0.3f, y), y + 1136)), 0.05f*(j+i)), animated);
			Animate(Delay(EaseOutBack(FromR(TweenR(go, 0.4f, 0), randomAngle)), 0.05f*(j+i)), animated);
		}
		for (int j = 0; j < footer_cells.Count; j++) {
			GameObject go = footer_cells[j].gameObject;
			float y = go.transform.localPosition.y;
			float randomAngle = UnityEngine.Random.Range(15.0f, 36.0f) * (UnityEngine.Random.Range(0.0f, 1.0f) >= 0.5f ? 1 : -1);
			Animate(Delay(EaseOutCubic(FromY(TweenY(go, 0.3f, y), y - 1136)), 0.05f*(j+i)), animated);
			Animate(Delay(EaseOutBack(FromR(TweenR(go, 0.4f, 0), randomAngle)), 0.05f*(j+i)), animated);
		}
	}
	
	public void Hide(bool animated, VoidCallback callback)
	{
		// Stopping the scroll first keeps Update from moving cells while they tween out.
		scrolling = false;
		scroll_velocity = 0;
		if (is_highlighted) {
			hide_indicator(animated);
			hide_highlighted(animated, callback);
		} else {
			deactivate_cells();
			hide_normally(animated, callback);
		}
	}

	public void hide_normally(bool animated, VoidCallback callback)
	{
		int i = header_cells.Count;
		for (int j = 0; j < ((int) i); j++) {
			int t = j;
			GameObject go = header_cells[j].gameObject;
			float y = go.transform.localPosition.y;
			UITweener tween = Delay(EaseInCubic(TweenY(go, 0.2f, y + 1136)), 0.025f*t);
			Animate(tween, animated);
		}
		i = footer_cells.Count;
		for (int j = 0; j < ((int) i); j++) {
			// Footers use a reverse stagger, so the first footer cell leaves last.
			int t = i - 1 - (int) j;
			GameObject go = footer_cells[j].gameObject;
			float y = go.transform.localPosition.y;
			UITweener tween = Delay(EaseInCubic(TweenY(go, 0.2f, y - 1136)), 0.025f*t);
			Animate(tween, animated);
		}
		
		i = cells.Count;
		List<OverlayCell> visibles = new List<OverlayCell>();
		for (int j = 0; j < ((int) i); j++) {
			OverlayCell cell = cells[j];
			float height = cell.cellHeight;
			GameObject go = cell.gameObject;
			float y = go.transform.localPosition.y;
			float top = y + CELL_HEIGHT * height /2;
			float bottom = y - CELL_HEIGHT * height /2;
			if (!(-568 > top) && !(bottom > 568)) {
				visibles.Add(cell);
			}
		}
		i = visibles.Count;
		for (int j = 0; j < ((int) i); j++) {
			int t = i - 1 - (int) j;
			GameObject go = visibles[j].gameObject;
			float y = go.transform.localPosition.y;
			UITweener tween = Delay(EaseInCubic(TweenY(go, 0.2f, y - 1136)), 0.025f*t);
			// Only the first visible cell's tween carries the cleanup; with the reverse stagger it
			// starts last and finishes last.
			if (j == 0) {
				// The callback receives the lists as they are now, not the fields, which clear may
				// later replace.
				AnimateAndThen(tween, animated, destroy_all_cells_and_then(cells, header_cells, footer_cells, callback));
			} else {
				Animate(tween, animated);
			}
		}
		if (i == 0) {
			// With no body cell on screen, the header or footer cell that starts last carries the cleanup.
			OverlayCell last = header_cells.Count >= footer_cells.Count ? (header_cells.Count > 0 ? header_cells[header_cells.Count - 1] : null) : footer_cells[0];
			// With no cells at all, cleanup and the callback run immediately.
			if (last == null) destroy_all_cells_and_then(cells, header_cells, footer_cells, callback)();
			else AnimateAndThen(last.GetComponent<TweenPosition>(), animated, destroy_all_cells_and_then(cells, header_cells, footer_cells, callback));
		}
	}

	public void hide_highlighted(bool animated, VoidCallback callback)
	{
		// Only the highlighted cell animates, spinning and shrinking to zero over 0.35 seconds.
		// The other cells are already out of view and are destroyed without animation when the
		// scale tween ends.
		Animate(EaseInBack(TweenR(highlighted_cell.gameObject, 0.35f, RandomAbs(24, 45))), animated);
		AnimateAndThen(EaseInBack(TweenS(highlighted_cell.gameObject, 0.35f, 0)), animated, destroy_all_cells_and_then(cells, header_cells, footer_cells, callback));
	}
	
	public VoidCallback destroy_all_cells_and_then(List<OverlayCell> cells, List<OverlayCell> header_cells, List<OverlayCell> footer_cells, VoidCallback callback)
	{
		// The returned delegate destroys the GameObjects, then empties the same lists, so running
		// it twice destroys nothing new. callback may be null.
		return delegate {
			foreach(OverlayCell cell in cells) {
				Destroy(cell.gameObject);
			}
			foreach(OverlayCell cell in header_cells) {
				Destroy(cell.gameObject);
			}
			foreach(OverlayCell cell in footer_cells) {
				Destroy(cell.gameObject);
			}
			cells.Clear();
			header_cells.Clear();
			footer_cells.Clear();
			if (callback != null) callback();
		};
	}

	// Highlight
	public void StartHighlight(OverlayCell cell, bool animated)
	{
		// The flags are set before show_indicator, which reads them for its colour. Cells are
		// deactivated so nothing is pressed while highlighted, and inertia is stopped before
		// layout takes the highlighted branch.
		is_highlighted = true;
		highlighted_cell = cell;
		deactivate_cells();
	    show_indicator(animated);
		scrolling = false;
		scroll_velocity = 0;
		layout(animated);
	}

	public void EndHighlight(bool animated)
	{
		// layout_normally restores the stack using the current scroll value.
		is_highlighted = false;
		highlighted_cell = null;
		activate_cells();
	    hide_indicator(animated);
		layout(animated);
	}
	
	public void call_when_closed(VoidCallback f)
	{
		if (close_callbacks == null)
			close_callbacks = new List<VoidCallback>();
		// Callbacks accumulate and are never removed, so one registered twice runs twice on each
		// Closed.
		close_callbacks.Add((VoidCallback)(object) f);
	}
	
	// Delegate
	public virtual void Close()
	{
		// Only requests closing; a subscriber decides when to call Closed.
		if (closeRequestedHandler != null) closeRequestedHandler(this);
	}
	
	public void Closed()
	{
		if (close_callbacks != null) {
			foreach(VoidCallback f in close_callbacks) {
				f();
			}
		}
		if (closeHandler != null) closeHandler(this);
	}

	// Reload
	public void Reload(bool animated)
	{
		// Hide's cleanup holds the old lists, so clear can start new lists at once while the old
		// cells are still tweening out.
		Hide(animated, null);
		clear();
		Prepare();
		Show(animated);
	}
	
	public void cell_drag_handler()
	{
		if (use_scroll) {
			if (!scrolling) {
				scrolling = true;
				// totalDelta is the drag distance since the press, so scroll is the start value
				// plus that total rather than a running sum.
				scroll_start = scroll;
				scroll_prev_delta = 0;
				scroll_velocity = 0;
			}
			float delta = UICamera.currentTouch.totalDelta.y;
			// Velocity smooths the per-event movement by a factor of 0.6. From 0, moving 10 gives
			// 6; moving 8 more then gives 6 + (8 - 6) × 0.6 = 7.2.
			scroll_velocity = scroll_velocity + (delta - scroll_prev_delta - scroll_velocity) * 0.6f;
			scroll_prev_delta = delta;
			scroll = scroll_start + delta;
			layout(false);
		}
	}
	
	public void cell_press_handler(bool active)
	{
		if (use_scroll) {
			if (!active) {
				// Releasing ends the drag, so Update takes over with the last velocity.
				if (scrolling) scrolling = false;
			}
		}
	}
	
	// Update
	public virtual void Update()
	{
		if (use_scroll) {
			// Runs only while velocity is non-zero, so spring-back happens only while the content
			// is still moving.
			if (!scrolling && scroll_velocity != 0) {
				float diff = 0;
				// Overshoot past either end is pulled back 30% per frame. Example: scroll -40,
				// velocity 4 gives diff 12 + 4 = 16, so scroll becomes -24 and velocity 3.
				if (scroll < 0) diff += scroll*-0.3f;
				if (scroll >= scroll_contents_h - scroll_visible_h) diff += (scroll - (scroll_contents_h - scroll_visible_h)) * -0.3f;
				diff += scroll_velocity;
				scroll += diff;
				scroll_velocity *= 0.75f;
				// Stops once a frame's step is under 0.1 pixels.
				if (Mathf.Abs(diff) < 0.1f) {
					scroll_velocity = 0;
				}
				layout(false);
			}
			// Culling runs every frame while scrolling is possible, even when nothing moved.
			culling();
		}
	}

	public void culling()
	{
		int i = cells.Count;
		for (int j = 0; j < ((int) i); j++) {
			OverlayCell cell = cells[j];
			float height = cell.cellHeight;
			GameObject go = cell.gameObject;
			float y = go.transform.localPosition.y;
			float top = y + CELL_HEIGHT * height /2;
			float bottom = y - CELL_HEIGHT * height /2;
			bool visible = !(-568 > top) && !(bottom > 568);
			// Uses the same on-screen test as Show; cells outside the band are hidden by alpha but
			// stay active.
			go.GetComponent<UIWidget>().alpha = !visible ? 0 : 1;
		}
	}
}

namespace CompilerGenerated {
	[Serializable]
	public sealed class CallbackAdapterFactory {
		/// <summary>
		/// Holds the callback so the EventDelegate.Callback made in Adapt can forward to it through
		/// Invoke.
		/// </summary>
		protected VoidCallback target;
		public CallbackAdapterFactory(VoidCallback from) {
			this.target = from;
		}
		public void Invoke() {
			target();
		}

		public static EventDelegate.Callback Adapt(VoidCallback from) {
			return new EventDelegate.Callback(new CallbackAdapterFactory(from).Invoke);
		}
	}
}
