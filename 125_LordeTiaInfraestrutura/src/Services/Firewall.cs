/*
 * Adds inbound allow rules to the Windows Firewall through its COM objects, created by ProgID:
 * HNetCfg.FWRule for a single rule and HNetCfg.FwPolicy2 for the policy that holds the rule
 * collection. Rules are matched by name, so each method adds its rule only when no rule of that
 * name exists, and repeated calls are harmless. Program rules allow a given executable, and port
 * rules open fixed TCP or UDP local ports. Every creation method swallows all exceptions, so the
 * caller never learns of a failure; ApagarRegraDoFirewall lets exceptions propagate.
 */
using System;
using System.IO;
using System.Linq;
using LordeTia.Infraestrutura.Models.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Constant;
using NetFwTypeLib;

namespace LordeTia.Infraestrutura.Services
{
    public static class Firewall
    {
        /// <summary>
        /// Builds a rule allowing inbound traffic to DiretorioSistema combined with NomeExecutavel.
        /// The rule is named and described by sistema.Descricao, which is also the key
        /// ApagarRegraDoFirewall uses to find it.
        /// </summary>
        public static void CriarRegraNoFirewall(SistemaBase sistema)
        {
            try
            {
                var firewallRule = Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FWRule")) as INetFwRule;
                firewallRule.Name = sistema.Descricao;
                firewallRule.Description = sistema.Descricao;
                firewallRule.ApplicationName = Path.Combine(sistema.DiretorioSistema, sistema.NomeExecutavel);
                firewallRule.Action = NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
                firewallRule.Direction = NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN;
                firewallRule.Enabled = true;
                firewallRule.Grouping = "Zenrizo";
                firewallRule.InterfaceTypes = "All";
                // Profiles is a bitmask of firewall profile types; 7 sets the domain (1), private
                // (2) and public (4) bits, so the rule applies on every network type.
                firewallRule.Profiles = 7;

                var firewallPolicy2 = Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwPolicy2")) as INetFwPolicy2;
                // The lookup is by name only: an existing rule with this name but a different
                // executable path counts as present and is left unchanged.
                var isPersonalFirewallRuleActivated = firewallPolicy2.Rules.OfType<INetFwRule>().FirstOrDefault(x => x.Name == firewallRule.Name) != null;
                if (!isPersonalFirewallRuleActivated)
                    firewallPolicy2.Rules.Add(firewallRule);
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Same check-then-add pattern, but the name check runs before the rule is built, and the
        /// rule opens a local port range instead of naming a program.
        /// </summary>
        public static void CriarRegraPortasTcpNoFirewall()
        {
            try
            {
                var firewallPolicy2 = Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwPolicy2")) as INetFwPolicy2;
                var isPersonalFirewallRuleActivated = firewallPolicy2.Rules.OfType<INetFwRule>().FirstOrDefault(x => x.Name == "SuiteG6_TCP") != null;
                if (isPersonalFirewallRuleActivated)
                    return;

                var firewallRule = Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FWRule")) as INetFwRule;
                firewallRule.Name = "SuiteG6_TCP";
                firewallRule.Description = "SuiteG6_TCP";
                firewallRule.Action = NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
                firewallRule.Direction = NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN;
                firewallRule.Enabled = true;
                firewallRule.Profiles = 7;
                firewallRule.Grouping = "Zenrizo";
                firewallRule.InterfaceTypes = "All";
                // Protocol 6 is TCP in IP protocol numbering, and it is set before LocalPorts
                // because port lists apply only to TCP or UDP rules.
                firewallRule.Protocol = 6;
                // A hyphenated range includes both ends, so this opens 11 ports.
                firewallRule.LocalPorts = "12220-12230";
                firewallPolicy2.Rules.Add(firewallRule);
            }
            catch (Exception)
            {
                // ignored
            }
        }
        /// <summary>
        /// Same as the TCP range rule above, but under its own rule name and for local port 80
        /// only.
        /// </summary>
        public static void CriarRegraPortasTcpScanntechNoFirewall()
        {
            try
            {
                var firewallPolicy2 = Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwPolicy2")) as INetFwPolicy2;
                var isPersonalFirewallRuleActivated = firewallPolicy2.Rules.OfType<INetFwRule>().FirstOrDefault(x => x.Name == "Scanntech_TCP") != null;
                if (isPersonalFirewallRuleActivated)
                    return;

                var firewallRule = Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FWRule")) as INetFwRule;
                firewallRule.Name = "Scanntech_TCP";
                firewallRule.Description = "Scanntech_TCP";
                firewallRule.Action = NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
                firewallRule.Direction = NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN;
                firewallRule.Enabled = true;
                firewallRule.Profiles = 7;
                firewallRule.Grouping = "Zenrizo";
                firewallRule.InterfaceTypes = "All";
                firewallRule.Protocol = 6;
                firewallRule.LocalPorts = "80";
                firewallPolicy2.Rules.Add(firewallRule);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// UDP counterpart of the TCP range rule: same port range, a distinct name, so both rules
        /// can exist side by side.
        /// </summary>
        public static void CriarRegraPortasUdpNoFirewall()
        {
            try
            {
                var firewallPolicy2 = Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwPolicy2")) as INetFwPolicy2;
                var isPersonalFirewallRuleActivated = firewallPolicy2.Rules.OfType<INetFwRule>().FirstOrDefault(x => x.Name == "SuiteG6_UDP") != null;
                if (isPersonalFirewallRuleActivated)
                    return;

                var firewallRule = Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FWRule")) as INetFwRule;
                firewallRule.Name = "SuiteG6_UDP";
                firewallRule.Description = "SuiteG6_UDP";
                firewallRule.Action = NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
                firewallRule.Direction = NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN;
                firewallRule.Profiles = 7;
                firewallRule.Grouping = "Zenrizo";
                firewallRule.Enabled = true;
                firewallRule.InterfaceTypes = "All";
                // 17 is UDP in IP protocol numbering.
                firewallRule.Protocol = 17;
                firewallRule.LocalPorts = "12220-12230";
                firewallPolicy2.Rules.Add(firewallRule);
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// UDP counterpart of the port 80 rule, again under its own name.
        /// </summary>
        public static void CriarRegraPortasUdpScanntechNoFirewall()
        {
            try
            {
                var firewallPolicy2 = Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwPolicy2")) as INetFwPolicy2;
                var isPersonalFirewallRuleActivated = firewallPolicy2.Rules.OfType<INetFwRule>().FirstOrDefault(x => x.Name == "Scanntech_UDP") != null;
                if (isPersonalFirewallRuleActivated)
                    return;

                var firewallRule = Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FWRule")) as INetFwRule;
                firewallRule.Name = "Scanntech_UDP";
                firewallRule.Description = "Scanntech_UDP";
                firewallRule.Action = NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
                firewallRule.Direction = NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN;
                firewallRule.Profiles = 7;
                firewallRule.Grouping = "Zenrizo";
                firewallRule.Enabled = true;
                firewallRule.InterfaceTypes = "All";
                firewallRule.Protocol = 17;
                firewallRule.LocalPorts = "80";
                firewallPolicy2.Rules.Add(firewallRule);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Like CriarRegraNoFirewall, but for a fixed executable whose folder comes from
        /// ConstantesDeNomes.DiretorioSincronizador rather than from a SistemaBase.
        /// </summary>
        public static void CriarRegraSincronizadorNoFirewall()
        {
            try
            {
                var firewallRule = Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FWRule")) as INetFwRule;
                firewallRule.Name = "Sincronizador G6";
                firewallRule.Description = "Sincronizador G6";
                firewallRule.ApplicationName = Path.Combine(ConstantesDeNomes.DiretorioSincronizador, "SincronizadorG6.exe");
                firewallRule.Action = NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
                firewallRule.Direction = NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN;
                firewallRule.Enabled = true;
                firewallRule.Grouping = "Zenrizo";
                firewallRule.InterfaceTypes = "All";
                firewallRule.Profiles = 7;

                var firewallPolicy2 = Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwPolicy2")) as INetFwPolicy2;
                var isPersonalFirewallRuleActivated = firewallPolicy2.Rules.OfType<INetFwRule>().FirstOrDefault(x => x.Name == firewallRule.Name) != null;

                if (!isPersonalFirewallRuleActivated)
                    firewallPolicy2.Rules.Add(firewallRule);
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Finds the rule whose name equals sistema.Descricao, the name CriarRegraNoFirewall gives
        /// it, and removes it by that name; when there is no such rule, nothing happens. There is
        /// no try/catch here, so COM errors reach the caller.
        /// </summary>
        public static void ApagarRegraDoFirewall(SistemaBase sistema)
        {
            var firewallPolicy2 = Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwPolicy2")) as INetFwPolicy2;
            var regra = firewallPolicy2.Rules.OfType<INetFwRule>().FirstOrDefault(x => x.Name == sistema.Descricao);
            if (regra != null)
                firewallPolicy2.Rules.Remove(regra.Name);
        }
    }
}
