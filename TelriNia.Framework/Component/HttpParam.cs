namespace TelriNia.Framework.Component
{
    /// <summary>
    /// A converted request parameter: its state, and its value, which is the failure value
    /// (the given default or default(T)) unless the state is OK.
    /// </summary>
    public class HttpParam<T>
    {
        private readonly string key;
        private readonly string text;
        private readonly HttpParamStateType state;

        internal HttpParam(string key, string text, T value, HttpParamStateType state)
        {
            this.key = key;
            this.text = text;
            this.state = state;
            Value = value;
        }

        public HttpParamStateType State
        {
            get { return state; }
        }

        public T Value { get; set; }

        /// <summary>Request key, for paging links.</summary>
        internal string Key
        {
            get { return key; }
        }

        /// <summary>The value as the request sent it, for paging links.</summary>
        internal string Text
        {
            get { return text; }
        }

        /// <summary>
        /// Marks the parameter as a search filter; returns the parameter itself, which keeps its
        /// request key and text for UrlParams.
        /// </summary>
        public HttpParam<T> WithParam()
        {
            return this;
        }

        public T GetValueOrDefault()
        {
            return state == HttpParamStateType.OK ? Value : default(T);
        }

        /// <summary>
        /// The same parameter with defaultValue as its value unless the state is OK.
        /// </summary>
        public HttpParam<T> GetValueOrDefault(T defaultValue)
        {
            return new HttpParam<T>(key, text, state == HttpParamStateType.OK ? Value : defaultValue, state);
        }

        public static implicit operator T(HttpParam<T> param)
        {
            return param.Value;
        }
    }
}
