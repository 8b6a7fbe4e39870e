/*
 * Wraps Unity's non-allocating physics queries around shared static buffers, and adds cached
 * strings, cached WaitForSeconds objects and a table-driven pseudo-random generator. Each query
 * fills a 256-slot array and stores the hit count in a static field, so callers read the matching
 * count getter right after the query and use only that many entries, since later slots hold
 * results from earlier calls. All random helpers step one shared index through a fixed table, so
 * every float or int draw advances the same sequence.
 */
using System.Collections.Generic;
using UnityEngine;
public class EvroviaUtils
{
    /// <summary>
    /// Shared by OverlapCapsule and OverlapSphere; each call overwrites it and returns this same
    /// instance, so a kept reference changes on the next query.
    /// </summary>
    private static Collider[] _colsRecycle = new Collider[256];
    /// <summary>
    /// Holds the count from whichever overlap query ran last; both overlap count getters read this
    /// field.
    /// </summary>
    private static int _colsCount;
    /// <summary>
    /// SphereCastAll reuses this buffer in the same way; hits beyond 256 are not stored.
    /// </summary>
    private static RaycastHit[] _hitsRecycle = new RaycastHit[256];
    private static int _hitsCount;
    /// <summary>
    /// Sets the tolerance for CompareFloat; at 0 the comparison is exact.
    /// </summary>
    public static float compareRange = 0;
    public static Collider[] OverlapCapsule(Vector3 point0, Vector3 point1, float radius, int layerMask)
    {
        _colsCount = Physics.OverlapCapsuleNonAlloc(point0, point1, radius, _colsRecycle, layerMask);
        return _colsRecycle;
    }
    public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
    {
        _colsCount = Physics.OverlapSphereNonAlloc(position, radius, _colsRecycle, layerMask);
        return _colsRecycle;
    }
    public static int GetLastOverlapCapsuleCount()
    {
        return _colsCount;
    }
    public static int GetLastOverlapSphereCount()
    {
        return _colsCount;
    }
    public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask)
    {
        // Direction is normalized first, so its length only sets the heading and never scales the
        // cast distance.
        _hitsCount = Physics.SphereCastNonAlloc(origin, radius, direction.normalized, _hitsRecycle, maxDistance, layerMask);
        return _hitsRecycle;
    }
    public static int GetLastSphereCastAllCount()
    {
        return _hitsCount;
    }
    /// <summary>
    /// Returns -1, 1 or 0 with a dead band of compareRange around x2; with compareRange 0.1, 1.05
    /// against 1 is neither below 0.9 nor above 1.1, so it returns 0.
    /// </summary>
    public static int CompareFloat(float x1, float x2)
    {
        if (x1 < x2 - compareRange)
        {
            return -1;
        }
        else if (x1 > x2 + compareRange)
        {
            return 1;
        }
        return 0;
    }
    /// <summary>
    /// Drops the sign before rounding, so -2.6 gives 3; Mathf.Round sends halves to the even
    /// neighbor, so 2.5 gives 2.
    /// </summary>
    public static float Round(float x)
    {
        return Mathf.Round(Mathf.Abs(x));
    }
    /// <summary>
    /// Each distinct int gets one string that is stored and reused on later calls; nothing here
    /// removes entries.
    /// </summary>
    private static Dictionary<int, string> _intStrings = new Dictionary<int, string>();
    public static string GetIntString(int number)
    {
        if (!_intStrings.ContainsKey(number))
        {
            _intStrings[number] = number.ToString();
        }
        return _intStrings[number];
    }
    /// <summary>
    /// Keyed by the exact float, so 0.5f and 0.50001f get separate objects; every caller asking for
    /// one time shares a single instance.
    /// </summary>
    private static Dictionary<float, WaitForSeconds> _waitForSeconds = new Dictionary<float, WaitForSeconds>();
    public static WaitForSeconds GetWaitForSeconds(float time)
    {
        if (!_waitForSeconds.ContainsKey(time))
        {
            _waitForSeconds[time] = new WaitForSeconds(time);
        }
        return _waitForSeconds[time];
    }
    /// <summary>
    /// Filled with fresh Random.value draws at class load; Range never reads it, and only
    /// LogRandNums prints it.
    /// </summary>
    private static float[] newRandNums = new float[] { UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value };
    private static float[] preRandNums = new float[] { 0.4990874f, 0.7951009f, 0.3266661f, 0.7477114f, 0.09882356f, 0.959511f, 0.7675625f, 0.2184329f, 0.6244175f, 0.7175799f, 0.6337681f, 0.4160122f, 0.03258992f, 0.6147377f, 0.9691029f, 0.7335668f, 0.9754559f, 0.4770085f, 0.7754773f, 0.066131f, 0.5038869f, 0.2216261f, 0.8815224f, 0.1702693f, 0.7222417f, 0.423197f, 0.1397003f, 0.6826487f, 0.3640225f, 0.06372143f, 0.07874597f, 0.6303166f, 0.6555724f, 0.5129394f, 0.1779196f, 0.4566565f, 0.5763213f, 0.1402488f, 0.6680253f, 0.9417644f, 0.8678758f, 0.9807663f, 0.9497352f, 0.761665f, 0.5216145f, 0.0006433726f, 0.9042348f, 0.161506f, 0.8013048f, 0.4421162f, 0.5159835f, 0.2344705f, 0.7134185f, 0.9169059f, 0.907388f, 0.2831608f, 0.271605f, 0.4169062f, 0.8930351f, 0.7362557f, 0.1797084f, 0.9557745f, 0.877637f, 0.4278216f, 0.3646405f, 0.8646032f, 0.988112f, 0.5961491f, 0.7296317f, 0.4920943f, 0.1386266f, 0.3182713f, 0.0214231f, 0.5243989f, 0.5498183f, 0.3749316f, 0.814963f, 0.8196f, 0.7012436f, 0.07811321f, 0.7729808f, 0.9025701f, 0.9517412f, 0.731829f, 0.4409676f, 0.5657189f, 0.1244905f, 0.3545608f, 0.7417985f, 0.3009596f, 0.6580091f, 0.09401836f, 0.16175f, 0.8044862f, 0.7531214f, 0.1279507f, 0.05233277f, 0.7527229f, 0.6426732f, 0.2323121f, 0.5168411f, 0.6923791f, 0.6357648f, 0.5711904f, 0.7506614f, 0.9081184f, 0.2458366f, 0.3312102f, 0.7575641f, 0.813166f, 0.4675831f, 0.9638684f, 0.4108832f, 0.3891777f, 0.8235159f, 0.9390292f, 0.8406112f, 0.02564168f, 0.4142788f, 0.5859557f, 0.2116057f, 0.9401823f, 0.9136308f, 0.6597343f, 0.9842147f, 0.2248786f, 0.281894f, 0.5692235f, 0.1949994f, 0.1670976f, 0.583131f, 0.9748188f, 0.3474468f, 0.9741042f, 0.7942405f, 0.9012163f, 0.334305f, 0.5735038f, 0.4858095f, 0.2632475f, 0.2113627f, 0.343375f, 0.4183986f, 0.1624423f, 0.7602198f, 0.2895636f, 0.4447821f, 0.5296957f, 0.3695135f, 0.985958f, 0.3158685f, 0.6331864f, 0.8420657f, 0.02696205f, 0.9435971f, 0.8942007f, 0.5389045f, 0.08132447f, 0.8096505f, 0.963223f, 0.009182454f, 0.05576552f, 0.9602568f, 0.9461708f, 0.09350873f, 0.9395316f, 0.5045775f, 0.8044546f, 0.1332017f, 0.3924151f, 0.7127044f, 0.9146924f, 0.09372426f, 0.406114f, 0.556356f, 0.8327645f, 0.8512166f, 0.1739532f, 0.4528353f, 0.8084079f, 0.3173715f, 0.2433683f, 0.4010751f, 0.4555734f, 0.4302287f, 0.9501041f, 0.7438791f, 0.3407058f, 0.8507797f, 0.1283085f, 0.08460439f, 0.6635374f, 0.6875305f, 0.8809704f, 0.3139898f, 0.2479812f, 0.7500322f, 0.3764859f, 0.1620711f, 0.5523416f, 0.6308324f, 0.3103189f, 0.3326943f, 0.9145741f, 0.4324707f, 0.1015077f, 0.5738282f, 0.3639833f, 0.7712256f, 0.1259082f, 0.9120742f, 0.978305f, 0.9960238f, 0.558848f, 0.1482556f, 0.2745029f, 0.9641443f, 0.4207067f, 0.5050566f, 0.5735295f, 0.6173819f, 0.4730474f, 0.5497563f, 0.253111f, 0.4956681f, 0.1263675f, 0.1374847f, 0.999608f, 0.3423537f, 0.3240911f, 0.4835945f, 0.03734863f, 0.05877698f, 0.934395f, 0.6000927f, 0.4640439f, 0.4595702f, 0.7999687f, 0.8607916f, 0.7153102f, 0.781094f, 0.3177963f, 0.5803468f, 0.1967739f, 0.05829144f, 0.4100944f, 0.3075335f, 0.4336894f, 0.3638909f, 0.4094567f, 0.4874738f, 0.3075042f, 0.5599501f, 0.9744029f, 0.4853148f, 0.6718135f, 0.07721556f, 0.7126132f, 0.3878191f, 0.6922562f, 0.09313334f, 0.3005153f, 0.2408523f, 0.9635512f, 0.4122544f, 0.2770825f, 0.9684401f, 0.07700647f, 0.4615665f, 0.4211078f, 0.6714268f, 0.04811669f, 0.3694601f, 0.9668226f, 0.5506412f, 0.9495156f, 0.03836108f, 0.08968676f, 0.8421823f, 0.2636363f, 0.9507862f, 0.4909337f, 0.6415102f, 0.5847483f, 0.3937147f, 0.01089716f, 0.0454712f, 0.3771459f, 0.5215412f, 0.251742f, 0.5915815f, 0.4549736f, 0.8599583f, 0.4934582f, 0.1142565f, 0.6755661f, 0.2261036f, 0.5246915f, 0.3701188f, 0.7660365f, 0.6040384f, 0.2600954f, 0.174816f, 0.3799576f, 0.1651741f, 0.03902567f, 0.6829086f, 0.3311671f, 0.1211294f, 0.05321015f, 0.4831737f, 0.226246f, 0.3806515f, 0.6343678f, 0.5822685f, 0.06111754f, 0.5782483f, 0.3730554f, 0.5475907f, 0.3056529f, 0.09502365f, 0.1442517f, 0.5369617f, 0.9684998f, 0.03058887f, 0.02742184f, 0.8899543f, 0.5362511f, 0.224526f, 0.2950652f, 0.6774332f, 0.0416689f, 0.3922312f, 0.1787836f, 0.2240405f, 0.566809f, 0.7437428f, 0.6941269f, 0.1515556f, 0.6628916f, 0.5550765f, 0.3823367f, 0.1624913f, 0.6292999f, 0.8347483f, 0.1941645f, 0.115678f, 0.2524894f };
    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so the start is a valid slot; the
    /// order of values stays fixed and only the starting point changes per run.
    /// </summary>
    private static int randIndex = UnityEngine.Random.Range(0, preRandNums.Length);
    private static float[] randNums = preRandNums;
    /// <summary>
    /// Maps the next table value r onto min + r*(max-min); min 2, max 6 and r 0.5 give 4. Equal
    /// bounds return min without advancing the index.
    /// </summary>
    public static float Range(float min, float max)
    {
        if (min == max)
        {
            return min;
        }
        // The index may rest one past the end between calls, so it wraps to 0 here before the
        // read.
        randIndex = randIndex >= randNums.Length ? 0 : randIndex;
        return min + randNums[randIndex++] * (max - min);
    }
    public static int Range(int min, int max)
    {
        if (min == max)
        {
            return min;
        }
        randIndex = randIndex >= randNums.Length ? 0 : randIndex;
        // Floors, then clamps into [min, max - 1], so max is exclusive and each value is as
        // likely. With min 0, max 4 and table value 0.9, 3.6 floors to 3.
        int value = Mathf.FloorToInt(min + randNums[randIndex++] * (max - min));
        // Keeps the result below max should the float product land on it.
        value = value < max ? value : max - 1;
        value = value < min ? min : value;
        return value;
    }
    /// <summary>
    /// Adds one to max so both ends can come back; RangeInclusive(1, 3) calls Range(1, 4) and
    /// yields 1, 2 or 3.
    /// </summary>
    public static int RangeInclusive(int min, int max)
    {
        return Range(min, max + 1);
    }
    /// <summary>
    /// Range(0f, 1f) reduces to min + r, so this returns the next table value unchanged.
    /// </summary>
    public static float value
    {
        get { return Range(0f, 1f); }
    }
    /// <summary>
    /// Prints each freshly drawn value followed by "f, ", the same layout as the fixed table.
    /// </summary>
    public static void LogRandNums()
    {
        string str = string.Empty;
        for (int i = 0; i < newRandNums.Length; i++)
        {
            str += newRandNums[i] + "f, ";
        }
        Debug.Log(str);
    }
}
