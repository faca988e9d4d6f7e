/*
 * Serializable named list of keypoints that makes up one terrain style.
 */
using System.Collections.Generic;

[System.Serializable]
public class CustomSequence {

    public string name = "Style of terrain";

	public List<Keypoint> keypoints;

    public string ToString() {
        return name + " " + keypoints.Count;
    }
}
