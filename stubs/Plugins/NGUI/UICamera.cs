// Stand-in for NGUI's UICamera and BetterList, not the real NGUI. Touches are not read; the
// camera only registers itself in list while enabled.
public class UICamera : UnityEngine.MonoBehaviour
{
	public static BetterList<UICamera> list = new BetterList<UICamera>();

	void OnEnable() { list.Add(this); }

	void OnDisable() { list.Remove(this); }
}

public class BetterList<T>
{
	public T[] buffer = new T[0];
	public int size = 0;

	public T this[int i]
	{
		get { return buffer[i]; }
		set { buffer[i] = value; }
	}

	public void Add(T item)
	{
		if (size == buffer.Length) System.Array.Resize(ref buffer, size == 0 ? 8 : size * 2);
		buffer[size++] = item;
	}

	public bool Remove(T item)
	{
		int i = System.Array.IndexOf(buffer, item, 0, size);
		if (i < 0) return false;
		--size;
		System.Array.Copy(buffer, i + 1, buffer, i, size - i);
		buffer[size] = default(T);
		return true;
	}
}
