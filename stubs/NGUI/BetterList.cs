// Stand-in for NGUI (BetterList<T>): a list over a growing array, with a public size.
public class BetterList<T>
{
	public T[] buffer;
	public int size;

	public T this[int i]
	{
		get { return buffer[i]; }
		set { buffer[i] = value; }
	}

	public void Add(T item)
	{
		if (buffer == null) buffer = new T[8];
		else if (size == buffer.Length) System.Array.Resize(ref buffer, size * 2);
		buffer[size++] = item;
	}

	public bool Contains(T item)
	{
		return IndexOf(item) >= 0;
	}

	public bool Remove(T item)
	{
		int i = IndexOf(item);
		if (i < 0) return false;
		RemoveAt(i);
		return true;
	}

	private int IndexOf(T item)
	{
		for (int i = 0; i < size; ++i)
		{
			if (System.Collections.Generic.EqualityComparer<T>.Default.Equals(buffer[i], item)) return i;
		}
		return -1;
	}

	public void RemoveAt(int index)
	{
		if (index < 0 || index >= size) return;
		--size;
		System.Array.Copy(buffer, index + 1, buffer, index, size - index);
		buffer[size] = default(T);
	}

	// Removes and returns the last item, or default when empty.
	public T Pop()
	{
		if (size == 0) return default(T);
		T item = buffer[--size];
		buffer[size] = default(T);
		return item;
	}

	// Empties the list but keeps the array.
	public void Clear()
	{
		size = 0;
	}

	// Empties the list and drops the array.
	public void Release()
	{
		size = 0;
		buffer = null;
	}
}
