// Stand-in for Fortumo mobile payments (namespace mp): MakePayment bills nothing; responses come only from QueueResponse (a test's call).
using System;
using System.Collections.Generic;

namespace mp
{
    public enum MessageStatus { Billed, Pending, NotSent, Failed }

    public class PaymentRequest
    {
        public string serviceId, appSecret, productName, displayString;
        public bool? consumable;
    }

    public class PaymentResponse
    {
        public string productName;
        public MessageStatus billingStatus;
    }

    public static class MpUtils
    {
        public static bool loggingEnabled;
        public static List<PaymentRequest> requests = new List<PaymentRequest>();
        static readonly Queue<long> broadcast = new Queue<long>();
        static readonly Dictionary<long, PaymentResponse> responses = new Dictionary<long, PaymentResponse>();
        static long nextId = 1;

        public static void SetLoggingEnabled(bool on) { loggingEnabled = on; }
        public static void MakePayment(PaymentRequest request) { requests.Add(request); }

        // Id of the next queued response (removed from the queue), or 0.
        public static long PullBroadcastMessageId() { return broadcast.Count > 0 ? broadcast.Dequeue() : 0L; }

        public static void QueryPaymentResponse(long id, Action<PaymentResponse> callback)
        {
            PaymentResponse r;
            callback(responses.TryGetValue(id, out r) ? r : null);
        }

        // Test side: a response arrives; returns its id (ids start at 1).
        public static long QueueResponse(PaymentResponse response)
        {
            long id = nextId++;
            responses[id] = response;
            broadcast.Enqueue(id);
            return id;
        }

        internal static void Reset()
        {
            loggingEnabled = false; requests.Clear(); broadcast.Clear(); responses.Clear(); nextId = 1;
        }
    }
}
