/*
 * Samples a quadratic Bézier curve at evenly spaced parameter steps and returns the points from
 * just after the start up to the end point.
 */
using UnityEngine;

public class BezierUtils
{
    // 计算贝塞尔曲线任意点对应得坐标
    private static Vector3 CalculateQuadraticBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2)
    {
        //公式核心 根据t 计算曲线上对应的点
        float u = 1 - t;
        float tt = t * t;

        Vector3 p = u * u * p0;
        p += 2 * u * t * p1;
        p += tt * p2;

        return p;
    }

    // 计算每个需要穿越的点的坐标
    public static Vector3[] GetBeizerList(Vector3 startPoint, Vector3 controlPoint, Vector3 endPoint, int segmentNum)
    {
        Vector3[] path = new Vector3[segmentNum];
        //初始化贝塞尔曲线需要穿越的各个点对应的坐标
        // 根据需要分割出的段数 设置经过的点数 = 分段数
        for (int i = 1; i <= segmentNum; i++)
        {
            // With segmentNum 4, t runs 0.25, 0.5, 0.75 and 1, so startPoint is never included and
            // the last entry equals endPoint; a segmentNum of 0 gives an empty array.
            float t = i / (float)segmentNum;
            //通过 公式计算 t对应的曲线点位置
            Vector3 pixel = CalculateQuadraticBezierPoint(t, startPoint, controlPoint, endPoint);
            //存储到数组中
            path[i - 1] = pixel;
        }
        return path;
    }

}
