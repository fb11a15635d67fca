#region

using System;
using System.Windows.Forms;
using System.Windows.Input;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.KeyGesture;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;

#endregion

namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    /// <summary>
    /// Interface responsável pelo modo de funcionamento da venda.
    /// </summary>
    public interface IModoFuncionamento
    {
        /// <summary>
        ///     Propriedade que representa a descrição do modo de funcionamento.
        /// </summary>
        string Descricao { get; }

        /// <summary>
        ///     Propriedade que representa a cor do modo de funcionamento.
        /// </summary>
        ICor Cor { get; }

        /// <summary>
        ///     Propriedade que representa a informação que estará no status bar principal.
        /// </summary>
        string Informacao { get; }

        /// <summary>
        ///     Propriedade que armazena o ViewModel do título do Modo de Funcionamento.
        /// </summary>
        IPainelTitulo PainelTitulo { get; }

        /// <summary>
        ///     Propriedade que armazena o ViewModel do Seletor Esquerdo do Modo de Funcionamento.
        /// </summary>
        Seletor<IPainel> SeletorEsquerdo { get; }

        /// <summary>
        ///     Propriedade que armazena o ViewModel do Seletor Direito do Modo de Funcionamento.
        /// </summary>
        Seletor<IPainel> SeletorDireito { get; }

        /// <summary>
        ///     Propriedade que armazena o ViewModel de Mensagem do Modo de Funcionamento.
        /// </summary>
        IPainelMensagem PainelMensagem { get; }

        /// <summary>
        ///     Propriedade que armazena o Command dos atalhos do Modo de Funcionamento.
        /// </summary>
        ICommand AtalhoCommand { get; }

        /// <summary>
        ///     Propriedade que armazena o Emissor.
        /// </summary>
        IEmissorService EmissorService { get; }

        /// <summary>
        ///     Propriedade que armazena o Painel Totalização.
        /// </summary>
        PainelTotalizacaoBase PainelTotalizacao { get; }

        /// <summary>
        /// Propriedade que informa se o modo de funcionamento está habilitado.
        /// </summary>
        bool Habilitado { get; }

        /// <summary>
        ///     Método que seta a action a partir do KeyGesture.
        /// </summary>
        /// <param name="keyCustom">Keygesture a ser setado.</param>
        /// <param name="action">Ação a ser executada.</param>
        void SetarAtalho(KeyCustom keyCustom, Action action);

        /// <summary>
        ///     Método responsável por realizar a leitura dos componentes ao ligar.
        /// </summary>
        void Load();

        /// <summary>
        ///     Método responsável por realizar a leitura dos componentes ao fechar.
        /// </summary>
        void UnLoad();

        /// <summary>
        ///     Método responsável por setar o último modo de funcionamento a ser utilizado.
        /// </summary>
        void SetarComoUltimoModoFuncionamento();

        /// <summary>
        /// Propriedade responsável por retornar o nome da imagem da tela de Ponto de Venda.
        /// </summary>
        string NomeImagemPadraoPontoDeVenda { get; }
    }
}
