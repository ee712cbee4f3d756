using UnityEngine;
using System.Collections.Generic;

// Lista desplazable de la tienda: los items quedan como hijos de su contenido.
public class ScrollableList : MonoBehaviour {

	public Transform content;
	private List<GameObject> items = new List<GameObject>();

	//El contenido se hace del largo de todos los items
	public void Initialize(GameObject prefab, int cantidad){
		RectTransform rContent = content as RectTransform;
		RectTransform rItem = prefab.transform as RectTransform;
		if(rContent != null && rItem != null){
			rContent.sizeDelta = new Vector2(rItem.sizeDelta.x * cantidad, rContent.sizeDelta.y);
		}
	}

	public void AddItem(GameObject item){
		item.transform.SetParent(content, false);
		items.Add(item);
	}

	public void Clear(){
		foreach(GameObject item in items){
			Destroy(item);
		}
		items.Clear();
	}
}
