/*
 * View contract set up from a ViewItem, with Update, CheckAll and ResolveAll hooks.
 */
using UnityEngine;

public interface IViewTemplate {
	void InitializeView(ViewItem item);
	void Update();
	void CheckAll();
	void ResolveAll();
}
