/*
 * Contract implemented by PaymentClient for order queries: the raw getPayments response, the
 * category hint text, and the payment limit for one wallet.
 */
using System;
using Clients.IikoCard.Pos.Enum;
using Clients.IikoCard.Pos.Models;
using RestSharp;

namespace Clients.IikoCard.Pos.Interfaces
{
    public interface IPaymentClient
    {
        string GetGuestCategoryDescription(Guid orderId);
        PaymentLimit GetPaymentLimit(Guid orderId, Guid walletId);
        RestResponse<PaymentsData> GetPayments(Guid orderId, DiscountsMode discountsMode);
    }
}
