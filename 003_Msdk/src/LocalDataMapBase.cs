/*
 * Fills a data map from CSV text already split into rows.
 */
using UnityEngine;

public interface LocalDataMapBase
{
	void SetMapCsv(string[] rows);
}
