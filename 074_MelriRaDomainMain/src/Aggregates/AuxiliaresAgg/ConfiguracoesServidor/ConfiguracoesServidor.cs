/*
 * Server configuration is modelled here as small typed setting classes. Most of them derive from a
 * generic value type (text, boolean, integer, password, list or combo box) and pass their value
 * and a fixed Portuguese caption to the base constructor. BackupIniciarServidor holds its own flag
 * instead. TipoAmbienteNfse adds a derived enum on top of ComboBox. HorarioBackupFactory is a
 * fluent builder: callers chain its Setar methods in any order and then call Criar, which returns
 * a weekday-bound DiaBackup or a daily HorarioBackup.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting.Function.Backup;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor
{
    public class CSCCodigoSegurancaContribuinteNFCe : Texto
    {
        public CSCCodigoSegurancaContribuinteNFCe(string valor) : base(valor, "CSC Código de Segurança do Contribuinte - NFC-e")
        {
        }

        public CSCCodigoSegurancaContribuinteNFCe()
        {
        }
    }

    public class BackupArquivosDfe : Boleano
    {
        public BackupArquivosDfe(bool valor) : base(valor, "Incluir arquivos XML dos documentos fiscais eletrônicos no backup manual")
        {
        }

        public BackupArquivosDfe()
        {
        }
    }

    /// <summary>
    /// Unlike the other settings, this class has no value base type and stores its flag directly.
    /// </summary>
    public class BackupIniciarServidor
    {
        public BackupIniciarServidor(bool gerarBackupIniciarServidor)
        {
            GerarBackupIniciarServidor = gerarBackupIniciarServidor;
        }

        /// <summary>
        /// The protected setter means that, after construction, only this class or a subclass can
        /// change the flag.
        /// </summary>
        public virtual bool GerarBackupIniciarServidor { get; protected set; }

        public BackupIniciarServidor()
        {
        }
    }

    public class EnderecoProxy : Texto
    {
        public EnderecoProxy(string valor) : base(valor, "Endereço")
        {
        }

        public EnderecoProxy()
        {
        }
    }

    public class InscricaoSequencialNfseSiappa : Texto
    {
        public InscricaoSequencialNfseSiappa(string valor) : base(valor, "Inscrição sequencial (Informação disponível no portal da prefeitura)")
        {
        }

        public InscricaoSequencialNfseSiappa()
        {
        }
    }

    /// <summary>
    /// The constructor takes a non-generic IEnumerable, so any sequence type can be passed as the
    /// list value.
    /// </summary>
    public class ListaRejeicoes : Lista
    {
        public ListaRejeicoes(System.Collections.IEnumerable valor) : base(valor, "Rejeições")
        {
        }

        public ListaRejeicoes()
        {
        }
    }

    public class PortaProxy : Inteiro
    {
        public PortaProxy(int valor) : base(valor, "Porta")
        {
        }

        public PortaProxy()
        {
        }
    }

    /// <summary>
    /// Each Setar method overwrites one field and returns the same instance, so the calls can be
    /// chained; calling one twice keeps the last value.
    /// </summary>
    public class HorarioBackupFactory
    {
        private int _hora;
        private int _minuto;
        private int _dia;
        /// <summary>
        /// This field is left at its default of false unless SetarBackupArquivosDfe is called.
        /// </summary>
        private bool _backupArquivosDfe;

        public HorarioBackupFactory()
        {
            _hora = 0;
            _minuto = 0;
            // A day of -1 means no weekday was chosen, and Criar then builds a daily schedule;
            // calling SetarDia(-1) restores this state.
            _dia = -1;
        }

        public virtual HorarioBackupFactory SetarHora(int hora)
        {
            _hora = hora;
            return this;
        }

        public virtual HorarioBackupFactory SetarMinuto(int minuto)
        {
            _minuto = minuto;
            return this;
        }

        public virtual HorarioBackupFactory SetarDia(int dia)
        {
            _dia = dia;
            return this;
        }

        public virtual HorarioBackupFactory SetarBackupArquivosDfe(bool backupArquivosDfe)
        {
            _backupArquivosDfe = backupArquivosDfe;
            return this;
        }

        public virtual HorarioBackup Criar()
        {
            // The day is cast straight to DayOfWeek, where Sunday is 0. For example,
            // SetarDia(1).SetarHora(22) yields DiaBackup(Monday, 22, 0, false).
            if (_dia != -1)
                return new DiaBackup((DayOfWeek)_dia, _hora, _minuto, _backupArquivosDfe);
            return new HorarioBackup(_hora, _minuto, _backupArquivosDfe);
        }
    }

    public class SenhaNfseSiappa : Senha
    {
        public SenhaNfseSiappa(string valor) : base(valor, "Senha para utilização do Web Service (Informação disponível no portal da prefeitura)")
        {
        }

        public SenhaNfseSiappa()
        {
        }
    }

    public class SenhaProxy : Senha
    {
        public SenhaProxy(string valor) : base(valor, "Senha")
        {
        }

        public SenhaProxy()
        {
        }
    }

    public class TempoParaTransicaoDaImagem : Inteiro
    {
        public TempoParaTransicaoDaImagem(int valor) : base(valor, "Tempo para transição da imagem do Ponto de venda (segundos)")
        {
        }

        public TempoParaTransicaoDaImagem()
        {
        }
    }

    public class DiasAvisoVencimentoCertificado : Inteiro
    {
        /// <summary>
        /// Neither constructor applies this constant; a caller that wants the default must pass
        /// Padrao explicitly.
        /// </summary>
        public const int Padrao = 30;

        public DiasAvisoVencimentoCertificado(int valor) : base(valor, "Dias para avisar o vencimento do certificado digital na tela inicial")
        {
        }

        public DiasAvisoVencimentoCertificado()
        {
        }
    }

    public class DiasAvisoCriticoVencimentoCertificado : Inteiro
    {
        /// <summary>
        /// As with the 30-day notice above, this value of 5 is only used when a caller passes it
        /// in.
        /// </summary>
        public const int Padrao = 5;

        public DiasAvisoCriticoVencimentoCertificado(int valor) : base(valor, "Dias para avisar o vencimento do certificado digital ao entrar no sistema")
        {
        }

        public DiasAvisoCriticoVencimentoCertificado()
        {
        }
    }

    public class TipoAmbienteNfse : ComboBox
    {
        /// <summary>
        /// Only a stored Valor of exactly 1 maps to Producao; any other value, including 0 or an
        /// unset default, maps to Homologacao.
        /// </summary>
        public virtual MelriRa.Infrastructure.Crosscutting.Enum.TipoAmbienteNfse Tipo => Valor == 1 ? MelriRa.Infrastructure.Crosscutting.Enum.TipoAmbienteNfse.Producao : MelriRa.Infrastructure.Crosscutting.Enum.TipoAmbienteNfse.Homologacao;

        public TipoAmbienteNfse()
        {
        }
    }

    /// <summary>
    /// This class adds no members to ComboBox, so the setting is distinguished only by its type.
    /// </summary>
    public class TipoDescontoNfse : ComboBox
    {
        public TipoDescontoNfse()
        {
        }
    }

    public class TransmitirNotasFiscaisConsumidorEletronicaEmSegundoPlano : Boleano
    {
        public TransmitirNotasFiscaisConsumidorEletronicaEmSegundoPlano(bool valor) : base(valor, "Transmitir NFC-e em segundo plano automaticamente")
        {
        }

        public TransmitirNotasFiscaisConsumidorEletronicaEmSegundoPlano()
        {
        }
    }

    /// <summary>
    /// The proxy configuration is split across EnderecoProxy, PortaProxy, UsuarioProxy and
    /// SenhaProxy, each a separate setting.
    /// </summary>
    public class UsuarioProxy : Texto
    {
        public UsuarioProxy(string valor) : base(valor, "Usuário")
        {
        }

        public UsuarioProxy()
        {
        }
    }

    public class IdentificadorCSCNFCe : Texto
    {
        public IdentificadorCSCNFCe(string valor) : base(valor, "Identificador CSC - NFC-e")
        {
        }
        public IdentificadorCSCNFCe()
        {
        }
    }
}
