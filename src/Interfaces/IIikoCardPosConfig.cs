namespace Clients.IikoCard.Pos.Interfaces
{
    /// <summary>
    /// Конфигурация
    /// </summary>
    public interface IIikoCardPosConfig
    {
        /// <summary>
        /// Логин
        /// </summary>
        string Login { get; set; }

        /// <summary>
        /// Пароль
        /// </summary>
        string Password { get; set; }

        /// <summary>
        /// Порт
        /// </summary>
        int? Port { get; set; }

        /// <summary>
        /// Сервер
        /// </summary>
        string Server { get; set; }
    }
}
