/*
 * Two-method contract: InitializeLogic receives a LogicItem, and CheckAll takes no arguments.
 */
using UnityEngine;

public interface ILogicTemplate {
	void InitializeLogic(LogicItem item);
	void CheckAll();
}
