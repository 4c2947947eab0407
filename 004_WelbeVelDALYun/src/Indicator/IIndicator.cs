/*
 * Offers indicator data two ways: a one-off query that returns output lists, and a subscription
 * that sends messages to a callback and returns a nullable id.
 */
using WelbeVel.DALYun.Entity;
using WelbeVel.DALYun.YunBase;
using System;
using System.Collections.Generic;

namespace WelbeVel.DALYun.Indicator
{
    public interface IIndicator
    {
        List<ResponseZhiBiaoShuChu> QueryIndicator(QueryIndicatorRequest request);

        int? SubscribeIndicator(QueryIndicatorRequest request, Action<Object> msgMethod);
    }
}
