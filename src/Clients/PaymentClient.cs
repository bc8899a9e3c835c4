/*
 * Reads loyalty results that the POS server calculates for an order. GetPayments posts the order
 * id and discount mode to getPayments with a five-second timeout. GetGuestCategoryDescription
 * takes the first suggestion text from the program with the fixed name below. GetPaymentLimit
 * filters the calculated programs by wallet id and picks a payment limit. The description lookup
 * logs errors and returns an empty string, while the limit lookup logs them and rethrows them as
 * PaymentLimitNotFoundException.
 */
using System;
using Clients.IikoCard.Pos.Base;
using Clients.IikoCard.Pos.Enum;
using Clients.IikoCard.Pos.Extensions;
using Clients.IikoCard.Pos.Interfaces;
using RestSharp;
using RestSharp.Authenticators;
using RestSharp.Serializers;
using Serilog;
using Method = RestSharp.Method;
using Clients.IikoCard.Pos.Models;
using System.Linq;
using Clients.IikoCard.Pos.Exceptions;
using LazyCache;

namespace Clients.IikoCard.Pos.Clients
{
    public class PaymentClient : IikoPosClientBase, IPaymentClient
    {
        public PaymentClient(IAuthClient authClient, IIikoCardPosConfig config, ILogger logger, IAppCache appCache)
            : base(authClient, config, logger, appCache)
        {
        }

        public string GetGuestCategoryDescription(Guid orderId)
        {
            try
            {
                var payments = GetPayments(orderId, DiscountsMode.Default);
                // Any missing level yields null rather than an exception, so a response without
                // this program returns null; the empty string comes only from the catch. Name is
                // compared case-insensitively, and a program with a null Name throws into the
                // catch.
                var description = payments?.Data?.Loyaty?.ProgramResults?.FirstOrDefault(item => item.Name.Equals("Подсказки по категориям", StringComparison.OrdinalIgnoreCase))
                    ?.Upsales?.FirstOrDefault()?.SuggestionText;
                Logger.Information("For order {OrderId} guest category description: {SuggestionText}", orderId, description);
                return description;
            }
            catch (Exception exception)
            {
                Logger.Error(exception, exception.Message);
                return string.Empty;
            }
        }

        public PaymentLimit GetPaymentLimit(Guid orderId, Guid walletId)
        {
            try
            {
                var paymentsResponse = GetPayments(orderId, DiscountsMode.Default);
                if (paymentsResponse == null)
                {
                    throw new WalletIdNotFoundException("Ответ от сервера не получен.");
                }

                var paymentsData = paymentsResponse.Data;
                if (paymentsData == null)
                {
                    throw new WalletIdNotFoundException("Получены не корректные данные.");
                }

                if (paymentsData.Infos == null || !paymentsData.Infos.Any())
                {
                    throw new WalletIdNotFoundException("There is no information about the applied marketing companies.");
                }

                // programs and limits are deferred queries, so they are evaluated again by each
                // Any, Count and FirstOrDefault below.
                var programs = paymentsData.Infos.Where(item => item.WalletId == walletId);
                if (!programs.Any())
                {
                    throw new WalletIdNotFoundException($"Wallet id '{walletId}' was not found in the list of programs that worked for the order.");
                }

                var limits = programs.Where(item => item.PaymentLimit != null).Select(item => item.PaymentLimit);
                if (!limits.Any())
                {
                    throw new PaymentLimitNotFoundException($"Payment limit not found for bonus program with wallet id '{walletId}'");
                }

                // When several limits are present, the one with the largest MaxSum wins; for
                // example, MaxSum values of 100 and 250 return the 250 limit.
                if (limits.Count() > 1)
                {
                    Logger.Warning("When calculating limits, the POS server gave two identical programs with non-zero limits. Programs: {@Programs}", limits);
                    return limits.OrderByDescending(item => item.MaxSum).FirstOrDefault();
                }

                var result = limits.FirstOrDefault();
                Logger.Information("For order {OrderId} with wallet {WalletId} payment limit: {@PaymentLimit}", orderId, walletId, result);
                return result;
            }
            catch (Exception exception)
            {
                // This also catches the WalletIdNotFoundException and
                // PaymentLimitNotFoundException thrown above, so callers only get
                // PaymentLimitNotFoundException with the original message.
                Logger.Error(exception, exception.Message);
                throw new PaymentLimitNotFoundException(exception.Message);
            }
        }

        public RestResponse<PaymentsData> GetPayments(Guid orderId, DiscountsMode discountsMode)
        {
            var request = new RestRequest("api/v2/getPayments", Method.Post)
            {
                Timeout = (int)TimeSpan.FromSeconds(5).TotalMilliseconds
            };

            var body = new PaymentsBody(orderId, discountsMode);

            request.AddJsonBody(body, ContentType.Json);
            return RestClient.Execute<PaymentsData>(request, Logger);
        }
    }
}
