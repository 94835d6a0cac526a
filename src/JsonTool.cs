/*
 * Empty singleton class with only a parameterless constructor.
 */
using LitJson;
using UnityEngine;

public class JsonTool : ClassInstanceBase<JsonTool> {

	public JsonTool()
    {

    }

}
